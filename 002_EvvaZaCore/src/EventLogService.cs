/*
 * Keeps an observable, in-memory list of event log entries and mirrors it to a JSON file, trimming
 * the list by age and by a maximum count taken from the INI configuration. The constructor loads
 * the file once, dropping expired entries and keeping only the newest allowed number. Each public
 * mutator checks whether it may touch the UI dispatcher; if not, it posts the matching private
 * Internal method at Background priority and returns before the change is applied, and it runs
 * that method inline if posting throws InvalidOperationException. The Internal methods all work
 * under one static lock, change the collection, then rewrite the whole file, except that the
 * age-only cleanup skips the write when nothing was removed. Age trimming compares CreateDate
 * against now minus DeleteEventLogsAfterXDays, while count trimming drops from the front of the
 * collection, treating insertion order as age order.
 */
using System;
using System.IO;
using System.Linq;
using EvvaZa.Core;

namespace EvvaZa.Core;

/// <summary>  
/// General Eventlog service
/// <para>Read local EventLog entries, and put them in the memory.</para>
/// </summary>  
public class EventLogService : IEventLogService
{
    /// <summary>
    /// Static, so every EventLogService instance in the process shares this one lock, and their
    /// changes and file writes are serialized against each other even though each instance owns its
    /// own collection.
    /// </summary>
    private static readonly object _lockObject = new();
    /// <summary>
    /// Read once when the type is initialized, so every instance loads from and saves to the same
    /// file path.
    /// </summary>
    private static readonly string _eventLogJsonFilePath = CoreHelper.EventLogFilePath;
    private readonly IIniConfiguration _iniConfiguration;

    /// <summary>  
    /// The Event log entries list
    /// </summary>  
    public ConcurrentObservableCollection<IEventLogEntry> EventLogEntries { get; protected set; }

    /// <summary>
    /// The configuration is required because both the age cutoff and the entry limit are read from
    /// it on every load and add; a null argument throws before the collection is created or the
    /// file is read.
    /// </summary>
    public EventLogService(IIniConfiguration iniConfiguration)
    {
        Logging.Debug($"{GetType().Name}.Constructor started - IniConfiguration: {iniConfiguration?.GetType().Name}");
        _iniConfiguration = iniConfiguration ?? throw new ArgumentNullException(nameof(iniConfiguration));
        // The collection must exist before LoadEventLogsFromJsonFile runs, since loading appends
        // into it; on a missing or unreadable file the service simply starts empty.
        EventLogEntries = new ConcurrentObservableCollection<IEventLogEntry>();
        Logging.Debug($"{GetType().Name}.Constructor - EventLogEntries initialized, JsonFilePath: {_eventLogJsonFilePath}");

        // Loading runs synchronously on the constructing thread, without dispatching and without
        // the lock, and the trimmed result is not written back, so the file keeps expired entries
        // until the next save.
        LoadEventLogsFromJsonFile();
        Logging.Debug($"{GetType().Name}.Constructor completed - Total entries loaded: {EventLogEntries.Count}");
    }

    /// <summary>  
    /// Add a new eventlog entry in the service  
    /// </summary>  
    /// <param name="eventLogEntry"></param>
    public void AddLogEntry(IEventLogEntry eventLogEntry)
    {
        Logging.Debug($"{GetType().Name}.AddLogEntry started - EventLogEntry: {eventLogEntry?.GetType().Name}");
        // Null is rejected here on the calling thread, so the exception reaches the caller instead
        // of surfacing later inside a posted dispatcher callback.
        if (eventLogEntry == null)
        {
            Logging.Debug($"{GetType().Name}.AddLogEntry - EventLogEntry is null, throwing ArgumentNullException");
            throw new ArgumentNullException(nameof(eventLogEntry));
        }

        // Check UI thread access and dispatch if needed
        var hasUIThread = DispatcherHelper.HasUIThread;
        // These two values are only logged; the branch below calls CheckAccess again rather than
        // using them.
        var canAccessUIThread = DispatcherHelper.CheckAccess();
        Logging.Debug($"{GetType().Name}.AddLogEntry - HasUIThread: {hasUIThread}, CanAccessUIThread: {canAccessUIThread}");

        if (!DispatcherHelper.CheckAccess())
        {
            Logging.Debug($"{GetType().Name}.AddLogEntry - Posting to UI thread with Background priority");
            try
            {
                // The posted work runs later at Background priority, and the method returns right
                // after posting, so the entry is not yet in EventLogEntries or in the file when
                // this method ends.
                DispatcherHelper.Post(() => AddLogEntryInternal(eventLogEntry),
                    Avalonia.Threading.DispatcherPriority.Background);
                Logging.Debug($"{GetType().Name}.AddLogEntry completed - Posted to UI thread successfully");
                return;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                Logging.Debug(invalidOperationException);
                Logging.Debug($"{GetType().Name}.AddLogEntry - UI thread post failed: {invalidOperationException}, executing directly");
                // If posting is refused, the entry is added on the current thread instead, still
                // guarded by the lock inside AddLogEntryInternal, so the entry is not dropped.
                AddLogEntryInternal(eventLogEntry);
            }
        }
        else
        {
            Logging.Debug($"{GetType().Name}.AddLogEntry - Executing directly (on UI thread or no UI thread)");
            AddLogEntryInternal(eventLogEntry);
        }
        Logging.Debug($"{GetType().Name}.AddLogEntry completed");
    }

    /// <summary>  
    /// Clear all Event log entries from log window and JSON file  
    /// </summary>  
    public void ClearEventLog()
    {
        Logging.Debug($"{GetType().Name}.ClearEventLog started - Current entries count: {EventLogEntries.Count}");

        // Check UI thread access and dispatch if needed
        var hasUIThread = DispatcherHelper.HasUIThread;
        var canAccessUIThread = DispatcherHelper.CheckAccess();
        Logging.Debug($"{GetType().Name}.ClearEventLog - HasUIThread: {hasUIThread}, CanAccessUIThread: {canAccessUIThread}");

        if (!DispatcherHelper.CheckAccess())
        {
            Logging.Debug($"{GetType().Name}.ClearEventLog - Posting to UI thread with Background priority");
            try
            {
                // Same queue-and-return pattern as AddLogEntry: a caller reading EventLogEntries
                // right after this call may still see the old entries.
                DispatcherHelper.Post(ClearEventLogInternal, Avalonia.Threading.DispatcherPriority.Background);
                Logging.Debug($"{GetType().Name}.ClearEventLog completed - Posted to UI thread successfully");
                return;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                Logging.Debug(invalidOperationException);
                Logging.Debug($"{GetType().Name}.ClearEventLog - UI thread post failed: {invalidOperationException}, executing directly");
                ClearEventLogInternal();
            }
        }
        else
        {
            Logging.Debug($"{GetType().Name}.ClearEventLog - Executing directly (on UI thread or no UI thread)");
            ClearEventLogInternal();
        }
        Logging.Debug($"{GetType().Name}.ClearEventLog completed");
    }

    /// <summary>  
    /// Clear log entries from log window and JSON file before specified date
    /// </summary>  
    /// <param name="date"></param>
    public void ClearEventLogBeforeDate(DateTime date)
    {
        Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDate started - Date: {date:yyyy-MM-dd HH:mm:ss}, Current entries count: {EventLogEntries.Count}");

        // Check UI thread access and dispatch if needed
        var hasUIThread = DispatcherHelper.HasUIThread;
        var canAccessUIThread = DispatcherHelper.CheckAccess();
        Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDate - HasUIThread: {hasUIThread}, CanAccessUIThread: {canAccessUIThread}");

        if (!DispatcherHelper.CheckAccess())
        {
            Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDate - Posting to UI thread with Background priority");
            try
            {
                // The date is captured by the closure, so the posted work uses the caller's cutoff
                // no matter when the dispatcher runs it.
                DispatcherHelper.Post(() => ClearEventLogBeforeDateInternal(date),
                    Avalonia.Threading.DispatcherPriority.Background);
                Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDate completed - Posted to UI thread successfully");
                return;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                Logging.Debug(invalidOperationException);
                Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDate - UI thread post failed: {invalidOperationException}, executing directly");
                ClearEventLogBeforeDateInternal(date);
            }
        }
        else
        {
            Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDate - Executing directly (on UI thread or no UI thread)");
            ClearEventLogBeforeDateInternal(date);
        }
        Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDate completed");
    }

    /// <summary>
    /// Removes every entry whose CreateDate is strictly earlier than date, so an entry stamped
    /// exactly at date is kept. The file is rewritten and the Info message logged even when nothing
    /// matched.
    /// </summary>
    private void ClearEventLogBeforeDateInternal(DateTime date)
    {
        Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDateInternal started - Date: {date:yyyy-MM-dd HH:mm:ss}, Initial count: {EventLogEntries.Count}");
        using (LockHelper.Enter(_lockObject))
        {
            // The loop runs from the end so that RemoveAt only shifts entries already checked;
            // removing index 3 of 5 moves the old index 4 down to 3, which was visited before, so
            // no entry is skipped.
            var removedCount = 0;

            // Remove entries with CreateDate older than the specified date
            for (int i = EventLogEntries.Count - 1; i >= 0; i--)
            {
                if (EventLogEntries[i].CreateDate < date)
                {
                    EventLogEntries.RemoveAt(i);
                    removedCount++;
                }
            }

            Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDateInternal - Removed {removedCount} entries, remaining: {EventLogEntries.Count}");
            SaveEventLogsToJsonFile();
            Logging.Info($"Event log entries before {date:G} were cleared by user");
            Logging.Debug($"{GetType().Name}.ClearEventLogBeforeDateInternal completed - {removedCount} entries removed");
        }
    }

    /// <summary>
    /// Empties the whole collection and then writes that empty collection to the file, so the
    /// cleared entries do not come back on the next load.
    /// </summary>
    private void ClearEventLogInternal()
    {
        Logging.Debug($"{GetType().Name}.ClearEventLogInternal started - Current entries count: {EventLogEntries.Count}");
        using (LockHelper.Enter(_lockObject))
        {
            var initialCount = EventLogEntries.Count;
            EventLogEntries.Clear();
            Logging.Debug($"{GetType().Name}.ClearEventLogInternal - Cleared {initialCount} entries");
            SaveEventLogsToJsonFile();
            Logging.Info($"Event log was cleared by user");
            Logging.Debug($"{GetType().Name}.ClearEventLogInternal completed - All entries cleared and saved");
        }
    }

    /// <summary>
    /// Adds one entry, then trims in two passes before saving: first by age, then by count. The new
    /// entry itself is removed by the age pass if its CreateDate is older than the cutoff.
    /// </summary>
    private void AddLogEntryInternal(IEventLogEntry eventLogEntry)
    {
        Logging.Debug($"{GetType().Name}.AddLogEntryInternal started - EventLogEntry: {eventLogEntry.GetType().Name}, CreateDate: {eventLogEntry.CreateDate:yyyy-MM-dd HH:mm:ss}");
        using (LockHelper.Enter(_lockObject))
        {
            var initialCount = EventLogEntries.Count;
            EventLogEntries.Add(eventLogEntry);
            Logging.Debug($"{GetType().Name}.AddLogEntryInternal - Entry added, count: {initialCount} -> {EventLogEntries.Count}");

            // Remove old entries based on DeleteEventLogsAfterXDays
            var deleteDate = DateTime.Now.AddDays(_iniConfiguration.DeleteEventLogsAfterXDays *-1);
            Logging.Debug($"{GetType().Name}.AddLogEntryInternal - Checking for old entries before: {deleteDate:yyyy-MM-dd HH:mm:ss} (DeleteAfterXDays: {_iniConfiguration.DeleteEventLogsAfterXDays})");
            // The cutoff is now minus DeleteEventLogsAfterXDays; with a setting of 30, every entry
            // created more than 30 days before this call is removed, using the same strict
            // comparison as the other removal loops.
            var removedCount = 0;
            for (int i = EventLogEntries.Count - 1; i >= 0; i--)
            {
                if (EventLogEntries[i].CreateDate < deleteDate)
                {
                    EventLogEntries.RemoveAt(i);
                    removedCount++;
                }
            }
            if (removedCount > 0)
            {
                Logging.Debug($"{GetType().Name}.AddLogEntryInternal - Removed {removedCount} old entries");
            }

            // Limit to MaxEventLogEntries
            var maxEntries = _iniConfiguration.MaxEventLogEntries;
            Logging.Debug($"{GetType().Name}.AddLogEntryInternal - Checking max entries: Current={EventLogEntries.Count}, Max={maxEntries}");
            // Count trimming removes from index 0, so the front of the collection counts as
            // oldest, which follows insertion order rather than CreateDate order. With 105 entries
            // and a limit of 100, five RemoveAt(0) calls drop the first five.
            if (EventLogEntries.Count > maxEntries)
            {
                var entriesToRemove = EventLogEntries.Count - maxEntries;
                Logging.Debug($"{GetType().Name}.AddLogEntryInternal - Removing {entriesToRemove} oldest entries to stay within limit");
                for (int i = 0; i < entriesToRemove; i++)
                {
                    EventLogEntries.RemoveAt(0);
                }
            }

            Logging.Debug($"{GetType().Name}.AddLogEntryInternal - Final count: {EventLogEntries.Count}, saving to JSON file");
            // The whole collection is written on every add, even when nothing was trimmed; the
            // write happens inside the lock, so concurrent adds cannot interleave their file
            // writes.
            SaveEventLogsToJsonFile();
            Logging.Debug($"{GetType().Name}.AddLogEntryInternal completed - Entry processed and saved");
        }
    }

    /// <summary>
    /// Writes the complete current collection to the shared path. Any exception is logged and
    /// swallowed, so the in-memory changes stay in place even when the file was not updated, and
    /// callers get no failure signal. Every caller in this class holds _lockObject while calling
    /// it.
    /// </summary>
    private void SaveEventLogsToJsonFile()
    {
        Logging.Debug($"{GetType().Name}.SaveEventLogsToJsonFile started - Entries count: {EventLogEntries.Count}, FilePath: {_eventLogJsonFilePath}");
        try
        {
            GeneralSerializer.Instance.SaveToFile(EventLogEntries, _eventLogJsonFilePath);
            Logging.Debug($"{GetType().Name}.SaveEventLogsToJsonFile completed - Successfully saved {EventLogEntries.Count} entries to JSON file");
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            Logging.Error($"Error when saving the EventLogs in JSON file: {exception}");
            Logging.Debug($"{GetType().Name}.SaveEventLogsToJsonFile - Exception details: {exception}");
        }
    }

    /// <summary>
    /// Fills EventLogEntries from the file once, applying the same age and count rules the add
    /// paths use. A missing file or a null result leaves the collection empty, and any exception is
    /// logged and swallowed.
    /// </summary>
    private void LoadEventLogsFromJsonFile()
    {
        Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile started - FilePath: {_eventLogJsonFilePath}");
        try
        {
            var fileExists = File.Exists(_eventLogJsonFilePath);
            Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - File exists: {fileExists}");

            if (fileExists)
            {
                // The file is read back as a collection of the interface type; a null result is
                // handled below rather than treated as an error.
                var loadedEntries = GeneralSerializer.Instance.LoadFromFile<ConcurrentObservableCollection<IEventLogEntry>>(_eventLogJsonFilePath);
                Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - Loaded entries from file: {loadedEntries?.Count ?? 0}");

                if (loadedEntries != null)
                {
                    // Filter entries based on DeleteEventLogsAfterXDays
                    var deleteDate = DateTime.Now.AddDays(_iniConfiguration.DeleteEventLogsAfterXDays * -1);
                    Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - Filtering entries newer than: {deleteDate:yyyy-MM-dd HH:mm:ss} (DeleteAfterXDays: {_iniConfiguration.DeleteEventLogsAfterXDays})");
                    // Uses >= so it keeps exactly the entries that the < checks in the removal
                    // loops would keep.
                    var validEntries = loadedEntries
                        .Where(entry => entry.CreateDate >= deleteDate)
                        .ToList();
                    Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - Valid entries after date filter: {validEntries.Count}");

                    // Limit to MaxEventLogEntries
                    var maxEntries = _iniConfiguration.MaxEventLogEntries;
                    // Skipping from the front keeps the last maxEntries in file order; with 120
                    // valid entries and a limit of 100, 20 are skipped. Math.Max holds the skip
                    // count at 0 when fewer entries than the limit remain.
                    var entriesToSkip = Math.Max(0, validEntries.Count - maxEntries);
                    var entriesToAdd = validEntries.Skip(entriesToSkip).ToList();
                    Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - Entries to add after max limit filter: {entriesToAdd.Count} (MaxEntries: {maxEntries}, Skipped: {entriesToSkip})");

                    // Add entries to collection
                    foreach (var entry in entriesToAdd)
                    {
                        EventLogEntries.Add(entry);
                    }

                    // The count reported is after both filters, not the number of entries stored
                    // in the file.
                    Logging.Info($"{entriesToAdd.Count} EventLog entries loaded from JSON file");
                    Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - Successfully loaded {entriesToAdd.Count} entries into collection");
                }
                else
                {
                    Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - Loaded entries collection is null");
                }
            }
            else
            {
                Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - JSON file does not exist, starting with empty collection");
            }
            Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile completed - Final entries count: {EventLogEntries.Count}");
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            Logging.Error($"Error loading EventLogs from JSON file: {exception}");
            Logging.Debug($"{GetType().Name}.LoadEventLogsFromJsonFile - Exception details: {exception}");
        }
    }

    /// <summary>
    /// Adds multiple log entries AND applies the circular buffer logic 
    /// (Date filtering + MaxEventLogEntries limit) in one go.
    /// </summary>
    public void AddLogEntriesInBulk(System.Collections.Generic.IEnumerable<IEventLogEntry> entries)
    {
        // Null or empty input returns before any dispatching, trimming or saving. Count() and
        // Any() here each enumerate the incoming sequence.
        Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk started - Entries: {entries?.Count() ?? 0}");

        if (entries == null || !entries.Any())
        {
            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk - No entries provided, skipping");
            return;
        }

        // Check UI thread access and dispatch if needed
        var hasUIThread = DispatcherHelper.HasUIThread;
        var canAccessUIThread = DispatcherHelper.CheckAccess();
        Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk - HasUIThread: {hasUIThread}, CanAccessUIThread: {canAccessUIThread}");

        if (!DispatcherHelper.CheckAccess())
        {
            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk - Posting to UI thread with Background priority");
            try
            {
                // A copy of the sequence is captured, so later changes by the caller do not affect
                // the posted work.
                var entriesSnapshot = entries.ToList();
                DispatcherHelper.Post(() => AddLogEntriesInBulkInternal(entriesSnapshot),
                    Avalonia.Threading.DispatcherPriority.Background);
                // Unlike the other public methods, this branch does not return after posting; it
                // falls through to the final log line, with the same effect.
                Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk completed - Posted to UI thread successfully");
            }
            catch (InvalidOperationException invalidOperationException)
            {
                Logging.Debug(invalidOperationException);
                Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk - UI thread post failed: {invalidOperationException}, executing directly");
                // The fallback and direct paths pass the caller's sequence itself;
                // AddLogEntriesInBulkInternal copies it with ToList before taking the lock.
                AddLogEntriesInBulkInternal(entries);
            }
        }
        else
        {
            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk - Executing directly (on UI thread or no UI thread)");
            AddLogEntriesInBulkInternal(entries);
        }
        Logging.Debug($"{GetType().Name}.AddLogEntriesInBulk completed");
    }

    /// <summary>
    /// Adds the whole batch, then trims by age and by count once and saves once, instead of
    /// trimming and saving per entry as AddLogEntry does. With 80 existing entries, 50 new ones and
    /// a limit of 100, the count reaches 130 and 30 are removed from the front, all of them older
    /// existing entries; with 150 new entries and an empty list, only the last 100 of the batch
    /// remain.
    /// </summary>
    private void AddLogEntriesInBulkInternal(System.Collections.Generic.IEnumerable<IEventLogEntry> entries)
    {
        var entriesList = entries.ToList();
        Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal started - Entries to add: {entriesList.Count}, Current count: {EventLogEntries.Count}");

        using (LockHelper.Enter(_lockObject))
        {
            var initialCount = EventLogEntries.Count;

            // 1. Add all new entries first
            foreach (var entry in entriesList)
            {
                EventLogEntries.Add(entry);
            }
            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal - Added {entriesList.Count} entries, count: {initialCount} -> {EventLogEntries.Count}");

            // 2. Apply Retention Policy (Days)
            var deleteDate = DateTime.Now.AddDays(_iniConfiguration.DeleteEventLogsAfterXDays * -1);
            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal - Applying retention policy, delete before: {deleteDate:yyyy-MM-dd HH:mm:ss} (DeleteAfterXDays: {_iniConfiguration.DeleteEventLogsAfterXDays})");
            var removedCount = 0;

            // Iterate backwards to safely remove old items first
            for (int i = EventLogEntries.Count - 1; i >= 0; i--)
            {
                if (EventLogEntries[i].CreateDate < deleteDate)
                {
                    EventLogEntries.RemoveAt(i);
                    removedCount++;
                }
            }
            if (removedCount > 0)
            {
                Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal - Removed {removedCount} old entries");
            }

            // 3. Enforce Max Entries Limit (Circular Buffer logic)
            var maxEntries = _iniConfiguration.MaxEventLogEntries;
            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal - Checking max entries: Current={EventLogEntries.Count}, Max={maxEntries}");

            if (EventLogEntries.Count > maxEntries)
            {
                var entriesToRemove = EventLogEntries.Count - maxEntries;
                Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal - Removing {entriesToRemove} oldest entries to stay within limit");

                // Remove from the beginning (oldest)
                for (int i = 0; i < entriesToRemove; i++)
                {
                    EventLogEntries.RemoveAt(0);
                }
            }

            // 4. Save to file
            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal - Final count: {EventLogEntries.Count}, saving to JSON file");
            SaveEventLogsToJsonFile();

            Logging.Debug($"{GetType().Name}.AddLogEntriesInBulkInternal completed - {entriesList.Count} entries processed and saved");
        }
    }

    /// <summary>
    /// Removes event logs that are older than the configured DeleteEventLogsAfterXDays setting
    /// </summary>
    public void RemoveOldEventLogs()
    {
        // The cutoff is computed here on the calling thread, so a posted cleanup uses the time of
        // the call, not the time the dispatcher runs it.
        var deleteDate = DateTime.Now.AddDays(_iniConfiguration.DeleteEventLogsAfterXDays * -1);
        Logging.Debug($"{GetType().Name}.RemoveOldEventLogs started - DeleteDate: {deleteDate:yyyy-MM-dd HH:mm:ss} (DeleteAfterXDays: {_iniConfiguration.DeleteEventLogsAfterXDays}), Current entries: {EventLogEntries.Count}");

        // Check UI thread access and dispatch if needed
        var hasUIThread = DispatcherHelper.HasUIThread;
        var canAccessUIThread = DispatcherHelper.CheckAccess();
        Logging.Debug($"{GetType().Name}.RemoveOldEventLogs - HasUIThread: {hasUIThread}, CanAccessUIThread: {canAccessUIThread}");

        if (!DispatcherHelper.CheckAccess())
        {
            Logging.Debug($"{GetType().Name}.RemoveOldEventLogs - Posting to UI thread with Background priority");
            try
            {
                DispatcherHelper.Post(() => RemoveOldEventLogsInternal(deleteDate),
                    Avalonia.Threading.DispatcherPriority.Background);
                Logging.Debug($"{GetType().Name}.RemoveOldEventLogs completed - Posted to UI thread successfully");
            }
            catch (InvalidOperationException invalidOperationException)
            {
                Logging.Debug(invalidOperationException);
                Logging.Debug($"{GetType().Name}.RemoveOldEventLogs - UI thread post failed: {invalidOperationException}, executing directly");
                RemoveOldEventLogsInternal(deleteDate);
            }
        }
        else
        {
            Logging.Debug($"{GetType().Name}.RemoveOldEventLogs - Executing directly (on UI thread or no UI thread)");
            RemoveOldEventLogsInternal(deleteDate);
        }
        Logging.Debug($"{GetType().Name}.RemoveOldEventLogs completed");
    }

    /// <summary>
    /// Unlike the two clear methods, this rewrites the file and logs the Info message only when at
    /// least one entry was removed, so a cleanup that finds nothing leaves the file untouched.
    /// </summary>
    private void RemoveOldEventLogsInternal(DateTime deleteDate)
    {
        Logging.Debug($"{GetType().Name}.RemoveOldEventLogsInternal started - DeleteDate: {deleteDate:yyyy-MM-dd HH:mm:ss}, Initial count: {EventLogEntries.Count}");
        using (LockHelper.Enter(_lockObject))
        {
            var removedCount = 0;

            // Remove entries with CreateDate older than the delete date
            for (int i = EventLogEntries.Count - 1; i >= 0; i--)
            {
                if (EventLogEntries[i].CreateDate < deleteDate)
                {
                    EventLogEntries.RemoveAt(i);
                    removedCount++;
                }
            }

            Logging.Debug($"{GetType().Name}.RemoveOldEventLogsInternal - Removed {removedCount} old entries, remaining: {EventLogEntries.Count}");

            if (removedCount > 0)
            {
                SaveEventLogsToJsonFile();
                Logging.Info($"{removedCount} old event log entries were automatically cleaned up");
            }

            Logging.Debug($"{GetType().Name}.RemoveOldEventLogsInternal completed - {removedCount} entries removed and saved");
        }
    }
}
