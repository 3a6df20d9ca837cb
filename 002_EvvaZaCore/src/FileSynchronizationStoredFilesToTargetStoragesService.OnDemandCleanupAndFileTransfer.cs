/*
 * Frees space on a target storage when a file would exceed its byte limit, and runs a single file
 * transfer to a target storage. For each storage, one caller runs the storage handler's cleanup.
 * Other callers either wait on a shared completion signal or give up while a failure backoff is
 * active. Every path then rechecks capacity against a freshly invalidated used-storage cache. A
 * transfer first checks the handler and the source file, then uploads under a temporary name and
 * moves it to the final name. It replaces the file's process record with the outcome and writes
 * event log entries. While the transfer runs, it is registered in the active-transfer
 * dictionaries, and the finally block removes it again. Exception helpers walk aggregate and inner
 * exceptions to tell timeouts and local-source problems apart.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace EvvaZa.Core;

internal sealed partial class FileSynchronizationStoredFilesToTargetStoragesService : IFileSynchronizationStoredFilesToTargetStoragesService, IDisposable, ITargetStorageSynchronizationHealthService {
	/// <summary>
	/// Returns true only when the storage has room after a cleanup, either this caller's or a
	/// concurrent one, meaning used + fileSize &lt;= maxBytes. TryAcquire decides the role.
	/// InBackoff gives up at once. AlreadyRunning waits for the other run and then rechecks. Any
	/// other result makes this caller the one that runs the cleanup.
	/// </summary>
	private bool TryRunOnDemandStorageLimitCleanup(
		IStoredFile storedFile,
		ITargetStorage targetStorage,
		IRecordingConfiguration recordingConfig,
		long usedBytes,
		long fileSize,
		long maxBytes) {
		// A missing storage or handler returns false before any cleanup state is created or
		// acquired.
		if (targetStorage?.StorageHandler == null) {
			return false;
		}

		// One cleanup state per target storage identifier, shared by every caller for that
		// storage, so concurrent transfers to the same storage coordinate through it.
		var cleanupState = _targetStorageOnDemandCleanupStates.GetOrAdd(targetStorage.Identifier, _ => new TargetStorageOnDemandCleanupState());
		var now = DateTime.UtcNow;
		var acquireResult = cleanupState.TryAcquire(now);
		if (acquireResult == OnDemandCleanupAcquireResult.InBackoff) {
			// Shares the per-storage timestamp with the still-running message below, so whichever
			// message logs first restarts the quiet period for both.
			if (!ShouldThrottleOnDemandCleanupLog(targetStorage.Identifier, TimeSpan.FromSeconds(10))) {
				var backoffUntil = cleanupState.GetBackoffUntilUtc();
				var backoffUntilText = backoffUntil.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
				Logging.Debug($"Skipping on-demand cleanup for target storage '{targetStorage.Name}' due to backoff until {backoffUntilText} UTC.");
			}
			return false;
		}

		if (acquireResult == OnDemandCleanupAcquireResult.AlreadyRunning) {
			// Blocks this thread until the other caller's cleanup completes or the timeout
			// elapses. A timeout skips the candidate rather than starting a second cleanup.
			if (!cleanupState.CompletedSignal.Wait(GetOnDemandStorageCleanupWaitTimeoutValue())) {
				if (!ShouldThrottleOnDemandCleanupLog(targetStorage.Identifier, TimeSpan.FromSeconds(5))) {
					Logging.Debug($"On-demand cleanup for target storage '{targetStorage.Name}' is still running; skipping current transfer candidate.");
				}
				return false;
			}

			// The other caller's outcome is not trusted. Capacity is measured again, and this path
			// never runs a cleanup of its own even if space is still short.
			return TryRecheckStorageCapacityAfterCleanup(targetStorage, fileSize, maxBytes, out _);
		}

		// Stays true on every path except a successful recheck, so reported failures, exceptions
		// and insufficient space all start the failure backoff in the finally block.
		var applyFailureBackoff = true;
		try {
			var bytesToFree = CalculateOnDemandCleanupBytesToFree(usedBytes, fileSize, maxBytes);
			var perTargetParallelism = GetConfiguredMaxTransfersPerTargetStorage();
			Logging.Debug($"Storage limit reached for '{storedFile.FileName}' on '{targetStorage.Name}'. Triggering on-demand cleanup (bytesToFree={bytesToFree.ToString(CultureInfo.InvariantCulture)}, perTargetParallelism={perTargetParallelism.ToString(CultureInfo.InvariantCulture)}).");
			// Blocking on Result makes a task fault surface as an exception, which the catch below
			// turns into false.
			var cleanupResult = targetStorage.StorageHandler.CleanupOldFilesAsync(new Bytes(bytesToFree), GetTargetStorageTimeoutSeconds()).Result;
			// Two kinds of failure are told apart: exceptions captured in the result, and a
			// cleanup that ran but reported Success as false.
			if (!cleanupResult.HasNoExceptions) {
				var cleanupExceptionDetails = string.Join("; ", cleanupResult.Exceptions.Select(e => e.ToString()));
				Logging.Warning($"On-demand cleanup failed for target storage '{targetStorage.Name}': {cleanupExceptionDetails}");
				return false;
			}

			if (!cleanupResult.Data.Success) {
				Logging.Warning($"On-demand cleanup reported failure for target storage '{targetStorage.Name}'.");
				return false;
			}

			// Invalidated even when nothing was deleted, so the recheck reads the storage again.
			InvalidateUsedStorageCache(targetStorage, "on-demand storage limit cleanup");
			if (cleanupResult.Data.DeletedFilesCount > 0) {
				Logging.Info($"On-demand cleanup in '{targetStorage.Name}': deleted {cleanupResult.Data.DeletedFilesCount} file(s).");
				// A failure to write the event is caught here, so it cannot turn a successful
				// cleanup into a failure with backoff.
				try {
					var eventLog = GlobalShelf.TryGetFromShelf<IEventLogService>();
					eventLog?.AddLogEntry(new TargetStorageCleanupDueToMaxStorageLimitEventLogEntry(
						DateTime.Now,
						[
							targetStorage.Name ?? string.Empty,
							cleanupResult.Data.DeletedFilesCount.ToString(CultureInfo.InvariantCulture)
						],
						[recordingConfig.Identifier, targetStorage.Identifier]));
				}
				catch (Exception ex) {
					Logging.Debug(ex);
					Logging.Warning($"Failed to write on-demand storage cleanup event for target storage '{targetStorage.Name}': {ex}");
				}
			} else {
				Logging.Debug($"On-demand cleanup in '{targetStorage.Name}' completed without deleting files.");
			}

			// usedAfterCleanup stays long.MaxValue when the size query fails, which the log below
			// then shows.
			if (TryRecheckStorageCapacityAfterCleanup(targetStorage, fileSize, maxBytes, out var usedAfterCleanup)) {
				applyFailureBackoff = false;
				return true;
			}

			Logging.Debug($"On-demand cleanup in '{targetStorage.Name}' did not free enough space (used={usedAfterCleanup.ToString(CultureInfo.InvariantCulture)}, fileSize={fileSize.ToString(CultureInfo.InvariantCulture)}, max={maxBytes.ToString(CultureInfo.InvariantCulture)}).");
			return false;
		}
		catch (Exception ex) {
			Logging.Debug(ex);
			Logging.Warning($"Exception during on-demand cleanup for target storage '{targetStorage.Name}': {ex}");
			return false;
		}
		finally {
			// Reached on every exit from the try, including early returns and exceptions, so the
			// state taken by TryAcquire is always completed along with the backoff decision.
			cleanupState.Complete(applyFailureBackoff, OnDemandStorageCleanupFailureBackoff);
		}
	}

	/// <summary>
	/// The cache is invalidated first so GetUsedStorageWithCache does not return the pre-cleanup
	/// figure. A failed query returns false with long.MaxValue as the used size.
	/// </summary>
	private bool TryRecheckStorageCapacityAfterCleanup(ITargetStorage targetStorage, long fileSize, long maxBytes, out long usedBytesAfterCleanup) {
		usedBytesAfterCleanup = long.MaxValue;
		InvalidateUsedStorageCache(targetStorage, "recheck after on-demand cleanup");
		var (usedStorageResult, _) = GetUsedStorageWithCache(targetStorage, GetUsedStorageTimeoutSeconds());
		if (!usedStorageResult.HasNoExceptions) {
			return false;
		}

		usedBytesAfterCleanup = usedStorageResult.Data.ToLong();
		// An exact fit counts as room: used 900 with fileSize 100 and max 1000 gives 1000 <= 1000,
		// which is true.
		return usedBytesAfterCleanup + fileSize <= maxBytes;
	}

	/// <summary>
	/// Takes the larger of two overflows. One is for this file alone. The other assumes
	/// perTargetParallelism files of this size land together. Each is floored at 1, so cleanup is
	/// always asked for at least one byte. Example: used 950, file 100, max 1000, parallelism 3
	/// gives current 50 and worst case 950+300-1000=250, so 250. With used 500, both go negative
	/// and the result is 1.
	/// </summary>
	private long CalculateOnDemandCleanupBytesToFree(long usedBytes, long fileSize, long maxBytes) {
		// Saturating helpers clamp huge sizes instead of letting them wrap into negative values.
		var currentOverflow = SaturatingSubtract(SaturatingAdd(usedBytes, fileSize), maxBytes);
		if (currentOverflow <= 0) {
			currentOverflow = 1;
		}

		var perTargetParallelism = GetConfiguredMaxTransfersPerTargetStorage();
		long worstCaseFileSize;
		try {
			// A checked multiply throws on overflow. The worst case is then clamped to
			// long.MaxValue, and the saturating add below keeps it there.
			worstCaseFileSize = checked(fileSize * perTargetParallelism);
		}
		catch (OverflowException ex) {
			Logging.Debug(ex);
			worstCaseFileSize = long.MaxValue;
		}

		var worstCaseOverflow = SaturatingSubtract(SaturatingAdd(usedBytes, worstCaseFileSize), maxBytes);
		if (worstCaseOverflow <= 0) {
			worstCaseOverflow = 1;
		}

		return Math.Max(currentOverflow, worstCaseOverflow);
	}

	/// <summary>
	/// Reads the ini configuration on each call and passes the configured limit through
	/// SanitizeConcurrentTransferLimit, with the ini default as fallback.
	/// </summary>
	private int GetConfiguredMaxTransfersPerTargetStorage() {
		var cfg = GlobalShelf.GetFromShelf<IIniConfiguration>();
		return SanitizeConcurrentTransferLimit(cfg.MaxConcurrentTargetStorageTransfersPerTargetStorage, IniConfiguration.DefaultMaxConcurrentTargetStorageTransfersPerTargetStorage);
	}

	private static TimeSpan GetOnDemandStorageCleanupWaitTimeoutValue() {
		return OnDemandStorageCleanupWaitTimeout;
	}

	/// <summary>
	/// Returns true to suppress a log line when the last one for this storage was written within
	/// interval. Otherwise it records the current time and returns false so the caller logs.
	/// </summary>
	private bool ShouldThrottleOnDemandCleanupLog(Guid targetStorageIdentifier, TimeSpan interval) {
		var now = DateTime.UtcNow;
		var previousLog = _targetStorageOnDemandCleanupLogTimestamps.GetOrAdd(targetStorageIdentifier, _ => DateTime.MinValue);
		// DateTime.MinValue marks a storage that has never logged, so its first message is always
		// written.
		if (previousLog != DateTime.MinValue && (now - previousLog) < interval) {
			return true;
		}

		_targetStorageOnDemandCleanupLogTimestamps[targetStorageIdentifier] = now;
		return false;
	}

	/// <summary>
	/// Clamps to long.MaxValue or long.MinValue instead of wrapping. For example, (long.MaxValue -
	/// 10) + 20 returns long.MaxValue.
	/// </summary>
	private static long SaturatingAdd(long left, long right) {
		if (right > 0 && left > long.MaxValue - right) {
			return long.MaxValue;
		}
		if (right < 0 && left < long.MinValue - right) {
			return long.MinValue;
		}
		return left + right;
	}

	/// <summary>
	/// The mirror of SaturatingAdd. For example, (long.MinValue + 5) - 10 returns long.MinValue,
	/// and subtracting a negative that would pass long.MaxValue returns long.MaxValue.
	/// </summary>
	private static long SaturatingSubtract(long left, long right) {
		if (right > 0 && left < long.MinValue + right) {
			return long.MinValue;
		}
		if (right < 0 && left > long.MaxValue + right) {
			return long.MaxValue;
		}
		return left - right;
	}

	/// <summary>
	/// Only the first keep-for-an-amount-of-time setting is used. With no such setting, or a null
	/// specific configuration, the file is never skipped.
	/// </summary>
	private bool ShouldSkipDueToRetention(IStoredFile storedFile, IRecordingConfiguration recordingConfig) {
		var retentionSetting = recordingConfig.SpecificRecordingConfiguration?.RecordingSettings
			.OfType<RecordingSettingKeepOnlyForXAmountOfTime>()
			.FirstOrDefault();
		return retentionSetting != null && !retentionSetting.ShouldKeepRecording(storedFile.CreatedAt);
	}

	/// <summary>
	/// The Player runtime returns Skipped without invoking onTransferStarting or writing any log
	/// entry. Each precheck failure invokes onTransferStarting, suppresses the target storage
	/// failure, writes one failure event and returns Failed without adding a process record. The
	/// upload path invokes onTransferStarting once StoreFileAsync has been called.
	/// </summary>
	private TransferResult PerformFileTransfer(IStoredFile storedFile, ITargetStorage targetStorage, ITargetStorageFileProcess? existingProcess, IDevice device, IRecordingConfiguration recordingConfig, TransferAttemptContext attemptContext, Action? onTransferStarting) {
		if (AppRuntime.AppRuntimeType == AppRuntimeType.Player) {
			Logging.Debug($"Skipping actual transfer of '{storedFile.FileName}' to '{targetStorage.Name}' in Player runtime (read-only).");
			return TransferResult.Skipped;
		}
		var safeFileName = storedFile.FileName ?? string.Empty;
		var storageHandler = targetStorage.StorageHandler;
		// This key ties together the active-transfer dictionary, the start-time dictionary and the
		// speed tracker for one file on one storage.
		var transferKey = (StoredFileIdentifier: storedFile.Identifier, TargetStorageIdentifier: targetStorage.Identifier);
		var targetStorageDisplayName = targetStorage.Name ?? targetStorage.Identifier.ToString();
		if (storageHandler == null) {
			onTransferStarting?.Invoke();
			// The fault lies with the handler setup, not the remote side, so it is not counted as
			// a target storage failure.
			attemptContext.SuppressTargetStorageFailure();
			Logging.Warning($"Target storage '{targetStorageDisplayName}' has no storage handler. Skipping transfer of '{storedFile.FileName}'.");
			AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, Properties.Resources.TransferFailureReasonError);
			return TransferResult.Failed;
		}

		// FileName is the destination name on the storage, so a blank name cannot be uploaded.
		if (string.IsNullOrWhiteSpace(safeFileName)) {
			onTransferStarting?.Invoke();
			attemptContext.SuppressTargetStorageFailure();
			Logging.Warning($"Target storage '{targetStorageDisplayName}' received empty destination for '{storedFile.FilePath}'. Skipping transfer.");
			AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, Properties.Resources.TransferFailureReasonError);
			return TransferResult.Failed;
		}

		if (string.IsNullOrWhiteSpace(storedFile.FilePath)) {
			onTransferStarting?.Invoke();
			attemptContext.SuppressTargetStorageFailure();
			Logging.Warning($"Stored file '{storedFile.FileName}' has no source path. Skipping transfer to '{targetStorageDisplayName}'.");
			AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, Properties.Resources.TransferFailureReasonError);
			return TransferResult.Failed;
		}

		bool sourceFileExists;
		// Any exception while checking the source path is treated as an invalid path, with the
		// same outcome as a missing file.
		try {
			sourceFileExists = File.Exists(storedFile.FilePath);
		}
		catch (Exception ex) {
			Logging.Debug(ex);
			onTransferStarting?.Invoke();
			attemptContext.SuppressTargetStorageFailure();
			Logging.Warning($"Stored file '{storedFile.FileName}' has invalid source path '{storedFile.FilePath}': {ex}");
			AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, Properties.Resources.TransferFailureReasonError);
			return TransferResult.Failed;
		}

		if (!sourceFileExists) {
			onTransferStarting?.Invoke();
			attemptContext.SuppressTargetStorageFailure();
			Logging.Warning($"Stored file '{storedFile.FileName}' source path does not exist: '{storedFile.FilePath}'. Skipping transfer to '{targetStorageDisplayName}'.");
			AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, Properties.Resources.TransferFailureReasonError);
			return TransferResult.Failed;
		}

		var transferApiName = storageHandler.GetType().Name;
		// Registered only after every precheck passes, so rejected files never show as active. The
		// finally block removes them on every later exit.
		_activeTargetStorageTransfers[transferKey] = (storedFile, targetStorage);
		_activeTargetStorageTransferStartTimes[transferKey] = DateTime.Now;
		using var activeTransferSpeedTracking = TargetTransferSpeedTracker.BeginTransfer(transferKey.StoredFileIdentifier, transferKey.TargetStorageIdentifier);
		try {
			// Size.Value is rounded half away from zero to whole bytes for the log line.
			var transferBytes = Convert.ToInt64(Math.Round(storedFile.Size.Value, MidpointRounding.AwayFromZero));
			Logging.Debug($"Transfer status changed from Waiting to Transferring for '{storedFile.FileName}' on target storage '{targetStorageDisplayName}' via {transferApiName} (bytes: {transferBytes.ToString(CultureInfo.InvariantCulture)}).");

			var timeoutSeconds = GetTargetStorageTimeoutSeconds();
			var partialTransferFileName = BuildPartialTransferFileName(safeFileName);
			// Removes any leftover temporary file from an earlier attempt before uploading again.
			TryDeleteRemoteFile(storageHandler, partialTransferFileName, timeoutSeconds, "PerformFileTransfer.PartialCleanup");

			Task<FailableReturn<bool>> storeTask;
			// The finally ensures onTransferStarting fires even if StoreFileAsync throws
			// synchronously, before the thread blocks on the result.
			try {
				storeTask = storageHandler.StoreFileAsync(storedFile.FilePath, partialTransferFileName, timeoutSeconds);
			}
			finally {
				onTransferStarting?.Invoke();
			}
			var storeResult = storeTask.Result;
			// Success needs both no captured exceptions and Data being true.
			var transferSucceeded = storeResult.HasNoExceptions && storeResult.Data;
			var timedOut = false;
			TargetStorageFileProcessState finalProcessState;

			if (transferSucceeded) {
				// The final name appears only after a complete upload. If the move fails, the
				// attempt counts as failed, takes its timeout flag from the move, and the
				// temporary file is deleted.
				if (!TryMoveRemoteFile(storageHandler, partialTransferFileName, safeFileName, timeoutSeconds, out var timedOutFromMove)) {
					transferSucceeded = false;
					timedOut = timedOutFromMove;
					TryDeleteRemoteFile(storageHandler, partialTransferFileName, timeoutSeconds, "PerformFileTransfer.PartialCleanupFailedMove");
				}
			}
			else {
				// Exceptions of the types IsLocalSourceFailure recognizes are treated like the
				// source prechecks and not counted against the storage.
				if (IsLocalSourceFailure(storeResult.Exceptions)) {
					attemptContext.SuppressTargetStorageFailure();
				}

				timedOut = HasTimeoutException(storeResult.Exceptions);
				TryDeleteRemoteFile(storageHandler, partialTransferFileName, timeoutSeconds, "PerformFileTransfer.PartialCleanupFailedUpload");
			}

			finalProcessState = transferSucceeded ? TargetStorageFileProcessState.Success : TargetStorageFileProcessState.Failure;
			// Replaces the earlier process record for this attempt, so the stored file keeps the
			// outcome instead of the prior state.
			if (existingProcess != null) {
				storedFile.TargetStorageFileProcesses.Remove(existingProcess);
			}
			storedFile.TargetStorageFileProcesses.Add(new TargetStorageFileProcess(targetStorage, finalProcessState));

			if (transferSucceeded) {
				Logging.Debug($"Successfully transferred '{storedFile.FileName}' to '{targetStorageDisplayName}' via {transferApiName}");
				// A successful upload grows the storage's usage, so the cached figure is dropped.
				InvalidateUsedStorageCache(targetStorage, "successful transfer");

				var deviceName = device.Name ?? device.Identifier.ToString();
				var recordingName = recordingConfig.Name ?? recordingConfig.Identifier.ToString();
				var targetStorageName = targetStorage.Name ?? targetStorage.Identifier.ToString();
				var sizeInBytes = Convert.ToInt64(Math.Round(storedFile.Size.Value, MidpointRounding.AwayFromZero));
				var sizeLogValue = sizeInBytes.ToString(CultureInfo.InvariantCulture);
				var eventLog = GlobalShelf.TryGetFromShelf<IEventLogService>();
				eventLog?.AddLogEntry(new FileTransferredToTargetStorageEventLogEntry(
					DateTime.Now,
					[
						safeFileName,
						sizeLogValue,
						targetStorageName,
						deviceName,
						recordingName
					],
					[device.Identifier, recordingConfig.Identifier, targetStorage.Identifier]));
				var completionTime = DateTime.Now;
				// Must run before the finally block removes the start time. Otherwise the speed
				// would be 0.
				var transferSpeedKibPerSecond = CalculateAverageTransferSpeedKibPerSecond(transferKey, storedFile, completionTime);
				AddCompletedTargetStorageTransfer(storedFile, targetStorage, completionTime, transferSpeedKibPerSecond);
				if (_activeTargetStorageTransferStartTimes.TryGetValue(transferKey, out var startedAt)) {
					var durationSeconds = Math.Max(0, (completionTime - startedAt).TotalSeconds);
					var durationLogValue = CoreHelper.ToStringInvariant(durationSeconds);
					var transferSpeedLogValue = CoreHelper.ToStringInvariant(transferSpeedKibPerSecond);
					Logging.Debug($"Transfer status changed from Transferring to Completed for '{storedFile.FileName}' on target storage '{targetStorageDisplayName}' via {transferApiName} (bytes: {sizeLogValue}, duration: {durationLogValue} s, avg speed: {transferSpeedLogValue} KiB/s).");
				} else {
					Logging.Debug($"Transfer status changed from Transferring to Completed for '{storedFile.FileName}' on target storage '{targetStorageDisplayName}' via {transferApiName}.");
				}
				return TransferResult.Success;
			}

			Logging.Warning($"File transfer failed for '{storedFile.FileName}' to '{targetStorageDisplayName}' via {transferApiName}");
			{
			// The reason is timeout only when the store or move reported one, and error otherwise.
			var transferFailureReason = timedOut
				? Properties.Resources.TransferFailureReasonTimeout
				: Properties.Resources.TransferFailureReasonError;
				AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, transferFailureReason);
				return TransferResult.Failed;
			}
		}
		catch (Exception ex) {
			Logging.Debug(ex);
			Logging.Error($"Exception during transfer of '{storedFile.FileName}' to '{targetStorageDisplayName}' via {transferApiName}: {ex}");
			if (existingProcess != null) {
				storedFile.TargetStorageFileProcesses.Remove(existingProcess);
			}
			storedFile.TargetStorageFileProcesses.Add(new TargetStorageFileProcess(targetStorage, TargetStorageFileProcessState.Failure));
			var transferFailureReason = IsTimeoutException(ex)
				? Properties.Resources.TransferFailureReasonTimeout
				: Properties.Resources.TransferFailureReasonError;
			AddTargetStorageTransferFailedEventLogEntry(attemptContext, storedFile, targetStorage, recordingConfig, device, transferFailureReason);
			return TransferResult.Failed;
		}
		finally {
			// Runs on every exit after registration, so an ended transfer never stays in the
			// active dictionaries or the speed tracker.
			_activeTargetStorageTransfers.TryRemove(transferKey, out _);
			_activeTargetStorageTransferStartTimes.TryRemove(transferKey, out _);
			TargetTransferSpeedTracker.EndTransfer(transferKey.StoredFileIdentifier, transferKey.TargetStorageIdentifier);
		}
	}

	/// <summary>
	/// Returns 0 when the start time is gone or the size is not positive. Duration is floored at 1
	/// ms to avoid dividing by zero. Example: 10,485,760 bytes in 20 s is 524,288 B/s, divided by
	/// 1024 gives 512 KiB/s.
	/// </summary>
	private double CalculateAverageTransferSpeedKibPerSecond((Guid StoredFileIdentifier, Guid TargetStorageIdentifier) transferKey, IStoredFile storedFile, DateTime completedAt) {
		if (!_activeTargetStorageTransferStartTimes.TryGetValue(transferKey, out var startTime)) {
			return 0;
		}

		var durationSeconds = Math.Max(0.001, (completedAt - startTime).TotalSeconds);
		var sizeBytes = Convert.ToInt64(Math.Round(storedFile.Size.Value, MidpointRounding.AwayFromZero));
		if (sizeBytes <= 0) {
			return 0;
		}

		return sizeBytes / durationSeconds / 1024.0;
	}

	/// <summary>
	/// Writes at most one failure event per attempt. Once TryMarkFailureLogged has succeeded, later
	/// calls for the same attempt return without writing. Missing names fall back to identifier
	/// strings.
	/// </summary>
	private static void AddTargetStorageTransferFailedEventLogEntry(
		TransferAttemptContext attemptContext,
		IStoredFile storedFile,
		ITargetStorage targetStorage,
		IRecordingConfiguration recordingConfig,
		IDevice device,
		string reason) {
		if (!attemptContext.TryMarkFailureLogged()) {
			return;
		}
		var deviceName = device.Name ?? device.Identifier.ToString();
		var recordingName = recordingConfig.Name ?? recordingConfig.Identifier.ToString();
		var targetStorageName = targetStorage.Name ?? targetStorage.Identifier.ToString();
		var eventLog = GlobalShelf.TryGetFromShelf<IEventLogService>();
		eventLog?.AddLogEntry(new FileTransferToTargetStorageFailedEventLogEntry(
			DateTime.Now,
			[
				storedFile.FileName ?? string.Empty,
				targetStorageName,
				deviceName,
				recordingName,
				reason
			],
			[device.Identifier, recordingConfig.Identifier, targetStorage.Identifier]));
	}

	/// <summary>
	/// True if any exception in the sequence is a timeout by IsTimeoutException. A null sequence
	/// gives false.
	/// </summary>
	private static bool HasTimeoutException(IEnumerable<Exception>? exceptions) {
		if (exceptions == null) {
			return false;
		}

		foreach (var exception in exceptions) {
			if (IsTimeoutException(exception)) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True if any exception in the sequence matches the single-exception overload. A null sequence
	/// gives false.
	/// </summary>
	private static bool IsLocalSourceFailure(IEnumerable<Exception>? exceptions) {
		if (exceptions == null) {
			return false;
		}

		foreach (var exception in exceptions) {
			if (IsLocalSourceFailure(exception)) {
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Matches missing-file, missing-directory and access-denied exceptions. It checks every inner
	/// exception of an AggregateException and otherwise follows the InnerException chain until it
	/// reaches null.
	/// </summary>
	private static bool IsLocalSourceFailure(Exception? exception) {
		if (exception == null) {
			return false;
		}

		if (exception is FileNotFoundException or DirectoryNotFoundException or UnauthorizedAccessException) {
			return true;
		}

		if (exception is AggregateException aggregateException) {
			return aggregateException.InnerExceptions.Any(IsLocalSourceFailure);
		}

		return IsLocalSourceFailure(exception.InnerException);
	}

	/// <summary>
	/// Same walk as the local-source check, but matches TimeoutException at any depth, including
	/// inside AggregateException wrappers.
	/// </summary>
	private static bool IsTimeoutException(Exception? exception) {
		if (exception == null) {
			return false;
		}

		if (exception is TimeoutException) {
			return true;
		}

		if (exception is AggregateException aggregateException) {
			return aggregateException.InnerExceptions.Any(IsTimeoutException);
		}

		return IsTimeoutException(exception.InnerException);
	}
}
