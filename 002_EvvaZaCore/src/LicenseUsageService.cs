/*
 * Decides which devices may record under the locally stored licenses and reserves a slot for each
 * one on a license server. Each device gets one session. ShouldBeInUse, OnBeingInUseStarted and
 * the timer callback first rank every session against a budget: the seats of all valid licenses
 * plus one free slot. Under _sync they then build registration attempts for paid sessions, run the
 * web calls with the lock released, and take the lock again to apply a result only if the same
 * session and attempt timestamp are still current. Logouts are gathered into lists under the lock
 * and sent afterwards, and LicenseUsageChanged is raised outside it. The snapshot methods merge
 * local sessions with the usage lists the server returns for each license.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
   /// <summary>
   /// All mutable session and license state is guarded by _sync, and methods ending in Locked
   /// expect the caller to hold it already. The registration, logout and usage-list web requests in
   /// this class are issued only after _sync has been released.
   /// </summary>
   public class LicenseUsageService : ILicenseUsageService, IDisposable
   {
      /// <summary>
      /// Holds the text of an expired-license event until an event log service can be found.
      /// DisplayLicenseKey is the shortened key from BuildTruncatedLicenseKey, and
      /// ExpireDateUtcText is the expiry in UTC in round-trip "O" format.
      /// </summary>
      private readonly record struct PendingExpiredLicenseEvent(string DisplayLicenseKey, string ExpireDateUtcText);

      /// <summary>
      /// Added on top of all licensed seats. ApplyPriorityBudgetLocked gives it only to the
      /// highest-ranked session, and that session never registers with the server. With no license
      /// at all the limit is therefore 1, so one device can still record.
      /// </summary>
      private const int FreeSlotLimit = 1;

      /// <summary>
      /// Guards _sessions, the license contexts and lookup, _hasLicense, _totalSlotLimit,
      /// _isOffline, the computer name and the event-log bookkeeping sets.
      /// </summary>
      private readonly object _sync = new();
      /// <summary>
      /// Guards only the two automatic-refresh schedule fields, so the refresh schedule can be read
      /// and updated without taking _sync.
      /// </summary>
      private readonly object _storedLicenseRefreshSync = new();
      /// <summary>
      /// One session per device, keyed by the device Identifier as a string (see
      /// GetDeviceSessionKey) and compared ordinally.
      /// </summary>
      private readonly Dictionary<string, LicenseUsageSession> _sessions = new(StringComparer.Ordinal);
      /// <summary>
      /// After a reload, holds one context per license key hash, ordered by license key.
      /// ApplyPriorityBudgetLocked and the registration code read it to tell licensed operation
      /// from free-only operation.
      /// </summary>
      private readonly List<LicenseContext> _licenseContexts = new();
      /// <summary>
      /// Deduplication keys ("hash|expiry") of expired-license events already in the event log,
      /// compared case-insensitively.
      /// </summary>
      private readonly HashSet<string> _loggedExpiredLicenseEventKeys = new(StringComparer.OrdinalIgnoreCase);
      /// <summary>
      /// Devices already reported as having no slot. An id is removed when ShouldBeInUse allows the
      /// device or when ResetSlotUnavailableReportingState runs, so each run of denials produces
      /// one log entry.
      /// </summary>
      private readonly HashSet<Guid> _loggedSlotUnavailableDeviceIds = new();
      /// <summary>
      /// Expired-license events waiting for an event log service, keyed by the same deduplication
      /// key as _loggedExpiredLicenseEventKeys.
      /// </summary>
      private readonly Dictionary<string, PendingExpiredLicenseEvent> _pendingExpiredLicenseEvents = new(StringComparer.OrdinalIgnoreCase);
      private readonly IIniConfiguration _iniConfiguration;
      private readonly IAppRuntime _appRuntime;
      /// <summary>
      /// Lowercased checksum of the computer ID, set in the constructor. It is sent with every
      /// login and logout and reported in local snapshot entries.
      /// </summary>
      private readonly string _computerIdHash = string.Empty;
      private readonly string _userHash = string.Empty;
      private readonly string _softwareVersion = CoreHelper.Version;
      /// <summary>
      /// Period and initial delay of the sync timer.
      /// </summary>
      private readonly TimeSpan _syncInterval = TimeSpan.FromSeconds(45);
      /// <summary>
      /// Minimum gap since a session's LastAttemptUtc before the timer retries a session that is
      /// OfflineGranted or Denied.
      /// </summary>
      private readonly TimeSpan _offlineRetryInterval = TimeSpan.FromSeconds(30);
      /// <summary>
      /// A RegisteredOnline session whose last server heartbeat is older than this gets a renewal
      /// attempt from EvaluateSession.
      /// </summary>
      private readonly TimeSpan _heartbeatInterval = TimeSpan.FromMinutes(5);
      /// <summary>
      /// After a refresh without failures, the next automatic stored-license refresh is scheduled
      /// this far ahead.
      /// </summary>
      private readonly TimeSpan _automaticStoredLicenseRefreshSuccessInterval = TimeSpan.FromMinutes(5);
      /// <summary>
      /// Starting backoff after a failed refresh. UpdateStoredLicenseRefreshBackoffState doubles it
      /// on each further failure, up to the maximum below.
      /// </summary>
      private readonly TimeSpan _automaticStoredLicenseRefreshInitialFailureDelay = TimeSpan.FromMinutes(2);
      private readonly TimeSpan _automaticStoredLicenseRefreshMaxFailureDelay = TimeSpan.FromMinutes(30);
      private readonly Timer _syncTimer;
      private string _currentComputerName;
      /// <summary>
      /// True when the last reload produced at least one valid license context. In test mode it is
      /// always false.
      /// </summary>
      private bool _hasLicense;
      /// <summary>
      /// Null until the first reload. A normal reload sets it to the sum of the licensed seats plus
      /// FreeSlotLimit. Test mode leaves it null, which makes ApplyPriorityBudgetLocked and
      /// EvaluateSession allow every session.
      /// </summary>
      private int? _totalSlotLimit;
      private bool _disposed;
      /// <summary>
      /// Set from the IsOffline of the last applied registration outcome, and set to true by
      /// BuildUsageSnapshot when a list request fails. While true and a license exists, every
      /// session is granted offline and the budget is not enforced.
      /// </summary>
      private bool _isOffline;
      /// <summary>
      /// Makes sure the existing event log entries are scanned for deduplication keys only once.
      /// </summary>
      private bool _expiredLicenseEventKeysInitialized;
      /// <summary>
      /// DateTime.MinValue makes the first automatic refresh due at once.
      /// </summary>
      private DateTime _nextAutomaticStoredLicenseRefreshUtc = DateTime.MinValue;
      /// <summary>
      /// Backoff that the next failure will use. A success resets it to the initial delay.
      /// </summary>
      private TimeSpan _automaticStoredLicenseRefreshCurrentFailureDelay = TimeSpan.FromMinutes(2);
      /// <summary>
      /// Maps each license key hash to its context. ReloadLicensesInternal replaces it with a new
      /// dictionary instead of changing it in place.
      /// </summary>
      private Dictionary<string, LicenseContext> _licenseContextByHash = new(StringComparer.OrdinalIgnoreCase);


      /// <summary>
      /// Raised through RaiseChanged after _sync has been released, whenever session states, slots
      /// or license totals change.
      /// </summary>
      public event EventHandler LicenseUsageChanged;


      /// <summary>
      /// None means no decision yet, or a paid registration is required. RegisteredOnline means the
      /// server accepted the session, or the session is on the free slot, or no license exists.
      /// OfflineGranted means the session is allowed without a server answer. Denied means the
      /// session must not record and is marked for force-stop.
      /// </summary>
      private enum SessionState
      {
         None,
         RegisteredOnline,
         OfflineGranted,
         Denied
      }


      /// <summary>
      /// Result of one registration round. Offline covers an empty response, an unrecognised
      /// response and a failed request.
      /// </summary>
      private enum LicenseReservationResult
      {
         Allowed,
         Offline,
         Denied
      }


      /// <summary>
      /// One valid license confirmation together with the lowercased checksum of its key and its
      /// seat count. The seat count is at least 1.
      /// </summary>
      private sealed class LicenseContext
      {
         public LicenseContext(LicenseConfirmation confirmation, string licenseKeyHash, int maxSlots)
         {
            Confirmation = confirmation;
            LicenseKey = confirmation.LicenseKey;
            LicenseKeyHash = licenseKeyHash;
            MaxSlots = maxSlots;
         }


         public LicenseConfirmation Confirmation { get; }

         public string LicenseKey { get; }

         public string LicenseKeyHash { get; }

         public int MaxSlots { get; }
      }


      /// <summary>
      /// Per-device state: the license the device is registered under, its state and slot flags,
      /// and a counter of started minus stopped usages. A session with a zero counter is removed
      /// unless it is kept visible.
      /// </summary>
      private sealed class LicenseUsageSession
      {
         /// <summary>
         /// Caches one device identifier per license key hash, so registering again under the same
         /// license sends the same identifier.
         /// </summary>
         private readonly Dictionary<string, string> _deviceIdentifiers = new(StringComparer.OrdinalIgnoreCase);
         /// <summary>
         /// Never drops below zero, so extra stop calls are harmless.
         /// </summary>
         private int _activeUsageCount;

         public LicenseUsageSession(IDevice device, string sessionKey, string cameraName)
         {
            Device = device;
            CompositeIdentifier = sessionKey;
            CameraName = cameraName;
            CreatedAtUtc = DateTime.UtcNow;
            // MinValue makes the first timer retry due at once and treats a later online session's
            // heartbeat as already stale.
            LastAttemptUtc = DateTime.MinValue;
            LastServerHeartbeatUtc = DateTime.MinValue;
            State = SessionState.None;
         }


         public IDevice Device { get; }
         public string CompositeIdentifier { get; }
         public LicenseContext Context { get; private set; }
         public string DeviceIdentifier { get; private set; } = string.Empty;
         public string CameraName { get; set; }
         public DateTime CreatedAtUtc { get; }
         public DateTime? RecordingStartedAtUtc { get; private set; }
         public DateTime LastAttemptUtc { get; set; }
         public DateTime LastServerHeartbeatUtc { get; set; }
         public SessionState State { get; set; }
         public bool ForceStopRequested { get; set; }
         /// <summary>
         /// Starts as true so that a new session is allowed until ApplyPriorityBudgetLocked ranks
         /// it. Every caller reranks right after creating a session.
         /// </summary>
         public bool HasPrioritySlot { get; set; } = true;
         public bool UsesFreeLicenseSlot { get; set; }
         /// <summary>
         /// Set when a denied session reaches zero usage while its device still has an enabled
         /// recording configuration. The session then stays listed until
         /// RemoveInactiveSessionsThatShouldNoLongerBeVisibleLocked drops it.
         /// </summary>
         public bool KeepVisibleWhileInactive { get; set; }
         public bool IsActive => _activeUsageCount > 0;
         public int ActiveUsageCount => _activeUsageCount;

         /// <summary>
         /// The identifier is the lowercased checksum of the composite identifier followed by the
         /// license key hash. TryCreateRegistrationAttempt computes the same value, so the
         /// identifier sent at login matches the one AssignContext stores and the one later used
         /// for logout.
         /// </summary>
         public string GetOrCreateDeviceIdentifier(LicenseContext context)
         {
            if(!_deviceIdentifiers.TryGetValue(context.LicenseKeyHash, out var deviceIdentifier))
            {
               deviceIdentifier = ChecksumHelper.GetCalculatedMD5(CompositeIdentifier + context.LicenseKeyHash).ToLowerInvariant();
               _deviceIdentifiers[context.LicenseKeyHash] = deviceIdentifier;
            }

            return deviceIdentifier;
         }

         /// <summary>
         /// Binds the session to a license and to the device identifier for that license.
         /// ReloadLicensesInternal calls this again with the refreshed context for the same hash.
         /// </summary>
         public void AssignContext(LicenseContext context)
         {
            Context = context;
            DeviceIdentifier = GetOrCreateDeviceIdentifier(context);
         }

         public void ClearContext()
         {
            Context = null;
            DeviceIdentifier = string.Empty;
         }

         /// <summary>
         /// Only the first start stamps RecordingStartedAtUtc. Nested starts keep the original
         /// time, which later orders stops and is sent at login.
         /// </summary>
         public void IncrementUsage()
         {
            _activeUsageCount++;

            if(RecordingStartedAtUtc == null)
            {
               RecordingStartedAtUtc = DateTime.UtcNow;
            }
         }

         /// <summary>
         /// When the counter reaches zero the start time is cleared, so the next start stamps a new
         /// one.
         /// </summary>
         public void DecrementUsage()
         {
            if(_activeUsageCount > 0)
            {
               _activeUsageCount--;
            }

            if(_activeUsageCount == 0)
            {
               RecordingStartedAtUtc = null;
            }
         }
      }


      /// <summary>
      /// Everything one login request needs for one license, copied under _sync so that the web
      /// call does not read the live session.
      /// </summary>
      private readonly struct RegistrationCandidate
      {
         public RegistrationCandidate(LicenseContext context, string deviceIdentifier, string cameraName, DateTime startedAtUtc, int? daysUntilLicenseExpires)
         {
            Context = context;
            DeviceIdentifier = deviceIdentifier;
            CameraName = cameraName;
            StartedAtUtc = startedAtUtc;
            DaysUntilLicenseExpires = daysUntilLicenseExpires;
         }


         public LicenseContext Context { get; }
         public string DeviceIdentifier { get; }
         public string CameraName { get; }
         public DateTime StartedAtUtc { get; }
         public int? DaysUntilLicenseExpires { get; }
      }


      /// <summary>
      /// AttemptUtc is also written to the session's LastAttemptUtc. TryApplyRegistrationOutcome
      /// compares the two and drops the result if another attempt started in the meantime.
      /// </summary>
      private readonly struct RegistrationAttempt
      {
         public RegistrationAttempt(
            LicenseUsageSession session,
            DateTime attemptUtc,
            string currentComputerName,
            IReadOnlyList<RegistrationCandidate> candidates)
         {
            Session = session;
            AttemptUtc = attemptUtc;
            CurrentComputerName = currentComputerName;
            Candidates = candidates;
         }


         public LicenseUsageSession Session { get; }
         public DateTime AttemptUtc { get; }
         public string CurrentComputerName { get; }
         public IReadOnlyList<RegistrationCandidate> Candidates { get; }
      }


      /// <summary>
      /// HeartbeatUtc is null when the request threw. A null IsOffline leaves _isOffline unchanged.
      /// ClearContext asks that the session drop its license and that the license and identifier be
      /// queued for logout.
      /// </summary>
      private readonly struct RegistrationOutcome
      {
         public RegistrationOutcome(
            LicenseReservationResult result,
            LicenseContext context,
            string deviceIdentifier,
            DateTime? heartbeatUtc,
            bool? isOffline,
            bool clearContext)
         {
            Result = result;
            Context = context;
            DeviceIdentifier = deviceIdentifier;
            HeartbeatUtc = heartbeatUtc;
            IsOffline = isOffline;
            ClearContext = clearContext;
         }


         public LicenseReservationResult Result { get; }
         public LicenseContext Context { get; }
         public string DeviceIdentifier { get; }
         public DateTime? HeartbeatUtc { get; }
         public bool? IsOffline { get; }
         public bool ClearContext { get; }
      }


      /// <summary>
      /// A license hash and device identifier to log out once _sync has been released.
      /// </summary>
      private readonly struct PendingLogout
      {
         public PendingLogout(string licenseKeyHash, string deviceIdentifier)
         {
            LicenseKeyHash = licenseKeyHash;
            DeviceIdentifier = deviceIdentifier;
         }


         public string LicenseKeyHash { get; }
         public string DeviceIdentifier { get; }
      }


      /// <summary>
      /// Shape of one entry in the server's usage list JSON. Both timestamps are Unix seconds and
      /// are converted by FromUnixTimestamp.
      /// </summary>
      private sealed class LicenseUsageApiEntry
      {
         [JsonProperty("LicenseKeyHash")]
         public string LicenseKeyHash { get; set; }

         [JsonProperty("ComputerIDHash")]
         public string ComputerIdHash { get; set; }

         [JsonProperty("DeviceIdentifier")]
         public string DeviceIdentifier { get; set; }

         [JsonProperty("ComputerName")]
         public string ComputerName { get; set; }

         [JsonProperty("CameraName")]
         public string CameraName { get; set; }

         [JsonProperty("RecordingConfigurationName")]
         public string RecordingConfigurationName { get; set; }

         [JsonProperty("RecordingStartedAtUtc")]
         public long? RecordingStartedAtUtc { get; set; }

         [JsonProperty("CreateOrUpdateTimestamp")]
         public long? CreateOrUpdateTimestamp { get; set; }
      }

      /// <summary>
      /// Every runtime type except GUI forces a server refresh of the stored confirmations while
      /// the service is being constructed.
      /// </summary>
      internal static bool ShouldRefreshStoredLicenseConfirmationsDuringConstruction(AppRuntimeType appRuntimeType)
      {
         return appRuntimeType != AppRuntimeType.GUI;
      }

      /// <summary>
      /// Order matters here. The stored confirmations are refreshed before the first reload so the
      /// reload sees them. The startup log reads the loaded contexts. The timer is created last, so
      /// its callback cannot run before the license state exists.
      /// </summary>
      public LicenseUsageService()
      {
         _iniConfiguration = GlobalShelf.GetFromShelf<IIniConfiguration>();
         _appRuntime = GlobalShelf.GetFromShelf<IAppRuntime>();
         _currentComputerName = SanitizeComputerName(_iniConfiguration.LicenseComputerName);
         _computerIdHash = ChecksumHelper.GetCalculatedMD5(CustomLicenseManager.GetComputerID()).ToLowerInvariant();
         _userHash = CustomLicenseManager.GetUserMD5Hash();

         if(ShouldRefreshStoredLicenseConfirmationsDuringConstruction(AppRuntime.AppRuntimeType))
         {
            TryRefreshStoredLicenseConfirmationsFromServer(forceRefresh: true);
         }

         using(LockHelper.Enter(_sync))
         {
            ReloadLicensesInternal();
         }

         LogStartupLicenseInfo();

         // In test mode the timer never fires. RunSyncTimerCallbackForTesting drives the callback
         // instead.
         TimeSpan timerInterval = CoreInitializer.TESTMODE ? Timeout.InfiniteTimeSpan : _syncInterval;
         _syncTimer = new Timer(SyncTimerCallback, null, timerInterval, timerInterval);
      }

      /// <summary>
      /// Public full reload: refresh from the server, rebuild the contexts and budget, log out the
      /// sessions pushed out of paid slots, stop the sessions marked for force-stop, then notify.
      /// Any exception is logged and swallowed.
      /// </summary>
      public void ReloadLicenses()
      {
         try
         {
            // Runs before _sync is taken because it may contact the server.
            TryRefreshStoredLicenseConfirmationsFromServer(forceRefresh: true);

            bool raiseChanged;
            List<PendingLogout> pendingLogouts;
            List<LicenseUsageSession> sessionsToStop;

            using(LockHelper.Enter(_sync))
            {
               (raiseChanged, pendingLogouts) = ReloadLicensesInternal();
               // Collected after the reload so that the list reflects the new budget.
               sessionsToStop = GetSessionsRequiringStopLocked();
            }

            FlushPendingLogouts(pendingLogouts);
            StopRequestedSessions(sessionsToStop);

            if(raiseChanged)
            {
               RaiseChanged();
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }


      /// <summary>
      /// Logout by hash and identifier, used for queued logouts. Nothing is sent when no license is
      /// loaded or either part is empty. A failed request is only logged and not retried.
      /// </summary>
      private void TrySendLogout(PendingLogout pending)
      {
         if(!_hasLicense)
         {
            return;
         }

         if(string.IsNullOrEmpty(pending.LicenseKeyHash) || string.IsNullOrEmpty(pending.DeviceIdentifier))
         {
            return;
         }

         try
         {
            var request = WebHelper.CreateWebRequest(
                WebConstants.GetLicenseUsageLogoutURL(
                   pending.LicenseKeyHash,
                   _computerIdHash,
                   _userHash,
                   pending.DeviceIdentifier));

            _ = WebHelper.GetResponse(request);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <summary>
      /// The caller holds _sync. Rebuilds the license contexts from the license manager, recomputes
      /// the slot limit, rebinds or resets each session, and reapplies the budget. It returns
      /// whether anything visible changed, together with the logouts the budget queued.
      /// </summary>
      private (bool raiseChanged, List<PendingLogout> pendingLogouts) ReloadLicensesInternal()
      {
         List<PendingLogout> pendingLogouts = new();
         bool raiseChanged = false;

         bool previousHasLicense = _hasLicense;
         int? previousSlotLimit = _totalSlotLimit;

         // Test mode drops all licenses and forces every session to an online state with a slot.
         // The slot limit stays null, so no budget applies.
         if(CoreInitializer.TESTMODE)
         {
            _licenseContexts.Clear();
            _licenseContextByHash = new(StringComparer.OrdinalIgnoreCase);
            _hasLicense = false;
            _totalSlotLimit = null;
            _isOffline = false;

            foreach(var session in _sessions.Values)
            {
               session.ClearContext();
               session.UsesFreeLicenseSlot = false;

               if(!session.HasPrioritySlot)
               {
                  session.HasPrioritySlot = true;
                  raiseChanged = true;
               }

               if(session.State != SessionState.RegisteredOnline || session.ForceStopRequested)
               {
                  session.State = SessionState.RegisteredOnline;
                  session.ForceStopRequested = false;
                  raiseChanged = true;
               }
            }

            // With a null limit and no license, this fires only on the first reload after the
            // state was non-empty.
            if(previousHasLicense != _hasLicense || previousSlotLimit != _totalSlotLimit)
            {
               raiseChanged = true;
            }

            return (raiseChanged, pendingLogouts);
         }

         IReadOnlyList<LicenseConfirmation> validConfirmations = Array.Empty<LicenseConfirmation>();
         IReadOnlyList<StoredLicenseConfirmation> storedConfirmations = Array.Empty<StoredLicenseConfirmation>();
         DateTime nowUtc = DateTime.UtcNow;

         // Stored confirmations, including expired ones, are read only to log expiry events. A
         // failure is logged and the reload goes on.
         try
         {
            storedConfirmations = CustomLicenseManager.Instance.GetStoredLicenseConfirmations();
            LogExpiredLicenseEventsIfNeeded(storedConfirmations, nowUtc);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }

         try
         {
            // Only confirmations the manager reports as valid become contexts. Sorting by key
            // makes the context order, and with it the candidate order and the startup log,
            // repeatable.
            if(CustomLicenseManager.Instance.TryGetValidLicenseConfirmations(out var confirmations) && confirmations != null)
            {
               validConfirmations = confirmations
                                    .OrderBy(c => c.LicenseKey, StringComparer.OrdinalIgnoreCase)
                                    .ToList();
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }


         // CreateLicenseContext returns null for a confirmation it cannot process, and that
         // confirmation is skipped.
         _licenseContexts.Clear();
         foreach(var confirmation in validConfirmations)
         {
            var context = CreateLicenseContext(confirmation);
            if(context != null)
            {
               _licenseContexts.Add(context);
            }
         }

         if(_licenseContexts.Count > 0)
         {
            // Keeps one context per key hash: the one with the latest expiry, with the key as
            // tie-breaker. For example, two confirmations of the same key expiring one and two
            // years out collapse to the two-year one.
            var normalizedContexts = _licenseContexts
                                     .GroupBy(ctx => ctx.LicenseKeyHash, StringComparer.OrdinalIgnoreCase)
                                     .Select(group => group
                                                      .OrderByDescending(item => item.Confirmation.ExpireDate)
                                                      .ThenBy(item => item.Confirmation.LicenseKey, StringComparer.OrdinalIgnoreCase)
                                                      .First())
                                     .OrderBy(ctx => ctx.Confirmation.LicenseKey, StringComparer.OrdinalIgnoreCase)
                                     .ToList();
            _licenseContexts.Clear();
            _licenseContexts.AddRange(normalizedContexts);
         }


         // Blank hashes are left out of the lookup. After the grouping above each hash occurs
         // once, so the expiry comparison here only guards against duplicates.
         var lookup = new Dictionary<string, LicenseContext>(StringComparer.OrdinalIgnoreCase);
         foreach(var context in _licenseContexts)
         {
            if(string.IsNullOrWhiteSpace(context.LicenseKeyHash))
            {
               continue;
            }

            if(lookup.TryGetValue(context.LicenseKeyHash, out var existing))
            {
               if(context.Confirmation.ExpireDate > existing.Confirmation.ExpireDate)
               {
                  lookup[context.LicenseKeyHash] = context;
               }
            }
            else
            {
               lookup.Add(context.LicenseKeyHash, context);
            }
         }

         _licenseContextByHash = lookup;
         _hasLicense = _licenseContexts.Count > 0;
         // Example: licenses with 3 and 2 seats give 5 + 1 = 6 slots, and no license gives 0 + 1 =
         // 1.
         var totalLicensedSlots = _hasLicense ? _licenseContexts.Sum(ctx => ctx.MaxSlots) : 0;
         _totalSlotLimit = totalLicensedSlots + FreeSlotLimit;

         if(previousHasLicense != _hasLicense || previousSlotLimit != _totalSlotLimit)
         {
            raiseChanged = true;
         }

         // A session whose license still exists is rebound to the refreshed context. A session
         // whose license is gone is reset to None without a context, so its next evaluation has to
         // register again. Only a reset from a non-default state counts as a change.
         foreach(var session in _sessions.Values)
         {
            if(session.Context != null && _licenseContextByHash.TryGetValue(session.Context.LicenseKeyHash, out var updatedContext))
            {
               session.AssignContext(updatedContext);
            }
            else if(session.Context != null || session.State != SessionState.None || session.ForceStopRequested)
            {
               raiseChanged = true;
               session.ClearContext();
               session.UsesFreeLicenseSlot = false;
               session.State = SessionState.None;
               session.ForceStopRequested = false;
            }
            else
            {
               session.ClearContext();
               session.UsesFreeLicenseSlot = false;
               session.State = SessionState.None;
               session.ForceStopRequested = false;
            }
         }

         // Reranks every session against the new limit. The logouts it queues are the ones
         // returned to the caller.
         if(ApplyPriorityBudgetLocked(out var budgetPendingLogouts))
         {
            raiseChanged = true;
         }

         return (raiseChanged, budgetPendingLogouts);
      }

      /// <summary>
      /// Queues an event for each stored confirmation that belongs to this computer (its DeviceID
      /// matches the local computer ID) and whose expiry has passed. It then tries to write the
      /// queued events to the event log.
      /// </summary>
      private void LogExpiredLicenseEventsIfNeeded(IReadOnlyList<StoredLicenseConfirmation> storedConfirmations, DateTime nowUtc)
      {
         string localComputerId = CustomLicenseManager.GetComputerID();

         // Ordered by key so that events are queued and written in a fixed order.
         foreach(var storedConfirmation in storedConfirmations.OrderBy(x => x.Confirmation.LicenseKey, StringComparer.OrdinalIgnoreCase))
         {
            var confirmation = storedConfirmation.Confirmation;
            if(!string.Equals(localComputerId, confirmation.DeviceID, StringComparison.OrdinalIgnoreCase))
            {
               continue;
            }

            if(nowUtc < confirmation.ExpireDate)
            {
               continue;
            }

            string deduplicationKey = BuildExpiredLicenseEventKey(confirmation);
            if(_loggedExpiredLicenseEventKeys.Contains(deduplicationKey))
            {
               continue;
            }

            if(_pendingExpiredLicenseEvents.ContainsKey(deduplicationKey))
            {
               continue;
            }

            // The same UTC round-trip text is part of the deduplication key, so what is shown
            // matches the key.
            var expireDateUtcText = confirmation.ExpireDate.ToUniversalTime().ToString("O", CultureInfo.InvariantCulture);
            _pendingExpiredLicenseEvents[deduplicationKey] = new PendingExpiredLicenseEvent(BuildTruncatedLicenseKey(confirmation.LicenseKey), expireDateUtcText);
         }

         // If no event log service is registered yet, the events stay queued and are written on a
         // later reload.
         TryFlushPendingExpiredLicenseEvents(GlobalShelf.TryGetFromShelf<IEventLogService>());
      }

      /// <summary>
      /// Writes the queued expired-license events once. Before the first write it loads the keys of
      /// existing log entries, so events logged in an earlier run are not added again. A failed
      /// write stays queued for the next call.
      /// </summary>
      private void TryFlushPendingExpiredLicenseEvents(IEventLogService eventLogService)
      {
         if(eventLogService == null || _pendingExpiredLicenseEvents.Count == 0)
         {
            return;
         }

         InitializeExpiredLicenseEventKeysFromExistingEntries(eventLogService);

         // Iterates over a copy because entries are removed from the dictionary inside the loop.
         foreach(var pendingEvent in _pendingExpiredLicenseEvents.OrderBy(x => x.Key, StringComparer.OrdinalIgnoreCase).ToList())
         {
            if(_loggedExpiredLicenseEventKeys.Contains(pendingEvent.Key))
            {
               _pendingExpiredLicenseEvents.Remove(pendingEvent.Key);
               continue;
            }

            try
            {
               eventLogService.AddLogEntry(new LicenseExpiredEventLogEntry(
                  DateTime.Now,
                  new[]
                  {
                     pendingEvent.Value.DisplayLicenseKey,
                     pendingEvent.Value.ExpireDateUtcText,
                     pendingEvent.Key
                  }));

               _loggedExpiredLicenseEventKeys.Add(pendingEvent.Key);
               _pendingExpiredLicenseEvents.Remove(pendingEvent.Key);
            }
            catch(Exception ex)
            {
               Logging.Debug(ex);
               Logging.Error(ex);
            }
         }
      }

      /// <summary>
      /// Asks the license manager to update stored confirmations from the server and feeds the
      /// result into the backoff schedule. forceRefresh bypasses the schedule but still updates it.
      /// The timer passes suppressExpectedFailureLogging, so its failures go to the debug log only.
      /// </summary>
      private void TryRefreshStoredLicenseConfirmationsFromServer(bool forceRefresh = false, bool suppressExpectedFailureLogging = false)
      {
         try
         {
            // In test mode the refresh is skipped only when the manager is exactly
            // CustomLicenseManager. A derived manager put in its place is still called.
            if(ShouldSkipStoredLicenseRefreshFromServer())
            {
               return;
            }

            if(!ShouldAttemptStoredLicenseRefreshFromServer(forceRefresh))
            {
               return;
            }

            (_, bool hadFailures) = CustomLicenseManager.Instance
                                               .TryRefreshStoredLicenseConfirmationsToBetterOnlineExpirationsDetailed(suppressExpectedFailureLogging);
            UpdateStoredLicenseRefreshBackoffState(hadFailures);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            if(!suppressExpectedFailureLogging)
            {
               Logging.Error(ex);
            }

            UpdateStoredLicenseRefreshBackoffState(hadFailures: true);
         }
      }

      /// <summary>
      /// A forced refresh always runs. Otherwise the refresh runs once the scheduled time has
      /// passed.
      /// </summary>
      private bool ShouldAttemptStoredLicenseRefreshFromServer(bool forceRefresh)
      {
         if(forceRefresh)
         {
            return true;
         }

         using(LockHelper.Enter(_storedLicenseRefreshSync))
         {
            return DateTime.UtcNow >= _nextAutomaticStoredLicenseRefreshUtc;
         }
      }

      /// <summary>
      /// Example of the failure backoff: the next attempt is due 2 minutes after the first failure,
      /// then 4, 8 and 16 minutes, and after that 30 minutes each time, because the doubled 32 is
      /// capped at 30. A success resets the delay to 2 minutes and schedules the next refresh 5
      /// minutes ahead.
      /// </summary>
      private void UpdateStoredLicenseRefreshBackoffState(bool hadFailures)
      {
         using(LockHelper.Enter(_storedLicenseRefreshSync))
         {
            DateTime now = DateTime.UtcNow;
            if(hadFailures)
            {
               _nextAutomaticStoredLicenseRefreshUtc = now + _automaticStoredLicenseRefreshCurrentFailureDelay;
               double nextFailureDelaySeconds = Math.Min(
                  _automaticStoredLicenseRefreshCurrentFailureDelay.TotalSeconds * 2,
                  _automaticStoredLicenseRefreshMaxFailureDelay.TotalSeconds);
               _automaticStoredLicenseRefreshCurrentFailureDelay = TimeSpan.FromSeconds(nextFailureDelaySeconds);
            }
            else
            {
               _automaticStoredLicenseRefreshCurrentFailureDelay = _automaticStoredLicenseRefreshInitialFailureDelay;
               _nextAutomaticStoredLicenseRefreshUtc = now + _automaticStoredLicenseRefreshSuccessInterval;
            }
         }
      }

      private static bool ShouldSkipStoredLicenseRefreshFromServer()
      {
         return CoreInitializer.TESTMODE && CustomLicenseManager.Instance.GetType() == typeof(CustomLicenseManager);
      }

      /// <summary>
      /// Runs once per service instance, on the first flush that has events to write.
      /// </summary>
      private void InitializeExpiredLicenseEventKeysFromExistingEntries(IEventLogService eventLogService)
      {
         if(_expiredLicenseEventKeysInitialized)
         {
            return;
         }

         foreach(var logEntry in eventLogService.EventLogEntries.OfType<LicenseExpiredEventLogEntry>())
         {
            if(string.IsNullOrWhiteSpace(logEntry.DeduplicationKey))
            {
               continue;
            }

            _loggedExpiredLicenseEventKeys.Add(logEntry.DeduplicationKey);
         }

         _expiredLicenseEventKeysInitialized = true;
      }

      /// <summary>
      /// The key is the lowercased checksum of the license key and the UTC expiry, joined by "|". A
      /// renewal with a new expiry yields a new key, so its later expiry is logged as well.
      /// </summary>
      private static string BuildExpiredLicenseEventKey(LicenseConfirmation confirmation)
      {
         string licenseKeyHash = ChecksumHelper.GetCalculatedMD5(confirmation.LicenseKey).ToLowerInvariant();
         string expireDateIso = confirmation.ExpireDate.ToUniversalTime().ToString("O", CultureInfo.InvariantCulture);

         return $"{licenseKeyHash}|{expireDateIso}";
      }

      /// <summary>
      /// Shows only the first half of the dash-separated parts, and at least one part. Example: a
      /// key of five parts A-B-C-D-E becomes "A-B-...". Keys of one or two parts are returned
      /// unchanged. A blank key gets a localized placeholder.
      /// </summary>
      private static string BuildTruncatedLicenseKey(string licenseKey)
      {
         if(string.IsNullOrWhiteSpace(licenseKey))
         {
            return Properties.Resources.LicenseExpiredEventLogEntry_UnknownLicense;
         }

         string[] licenseParts = licenseKey.Split('-', StringSplitOptions.RemoveEmptyEntries);
         if(licenseParts.Length <= 2)
         {
            return licenseKey;
         }

         int visiblePartCount = Math.Max(1, licenseParts.Length / 2);
         return string.Join("-", licenseParts.Take(visiblePartCount)) + "-...";
      }

      /// <summary>
      /// The seat count is at least 1 even when the key reports 0 or fewer. On any error the method
      /// returns null, which the caller skips.
      /// </summary>
      private static LicenseContext CreateLicenseContext(LicenseConfirmation confirmation)
      {
         try
         {
            var licenseKeyHash = ChecksumHelper.GetCalculatedMD5(confirmation.LicenseKey).ToLowerInvariant();
            var maxSlots = Math.Max(1, LicenseKey.GetMaxConcurrentlyUsers(confirmation.LicenseKey));
            return new LicenseContext(confirmation, licenseKeyHash, maxSlots);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
            return null;
         }
      }


      /// <summary>
      /// Offline mode needs a known offline state and at least one loaded license. Without a
      /// license, being offline grants nothing.
      /// </summary>
      private bool CanUseLicensedOfflineModeLocked()
      {
         return _isOffline && _hasLicense && _licenseContexts.Count > 0;
      }

      /// <summary>
      /// Returns the sessions that are marked for force-stop and still in use, with at most one
      /// session per device.
      /// </summary>
      private List<LicenseUsageSession> GetSessionsRequiringStopLocked()
      {
         var sessionsToStop = new List<LicenseUsageSession>();
         var addedDeviceIds = new HashSet<Guid>();

         foreach(var session in _sessions.Values)
         {
            if(!session.ForceStopRequested)
            {
               continue;
            }

            if(!session.IsActive)
            {
               continue;
            }

            if(!addedDeviceIds.Add(session.Device.Identifier))
            {
               continue;
            }

            sessionsToStop.Add(session);
         }

         return sessionsToStop;

      }

      /// <summary>
      /// Newest recordings are stopped first, ordered by recording start or by session creation
      /// when the session is not recording. Callers release _sync before calling this. If no
      /// recording service is registered, nothing is stopped, and each failure is only logged.
      /// </summary>
      private void StopRequestedSessions(List<LicenseUsageSession> sessionsToStop)
      {
         if(sessionsToStop.Count == 0)
         {
            return;
         }

         var orderedSessions = sessionsToStop
            .OrderByDescending(s => s.RecordingStartedAtUtc is null
                                       ? s.CreatedAtUtc
                                       : s.RecordingStartedAtUtc)
            .ToList();

         foreach(var session in orderedSessions)
         {
            try
            {
               var recordingService = GlobalShelf.TryGetFromShelf<IRecordingService>();
               if(recordingService == null)
               {
                  continue;
               }

               recordingService.StopAndRemoveRecordingInstance(session.Device);
            }
            catch(Exception ex)
            {
               Logging.Debug(ex);
               Logging.Error(ex);
            }
         }
      }

      /// <inheritdoc />
      public string CurrentComputerName
      {
         get
         {
            using(LockHelper.Enter(_sync))
            {
               return _currentComputerName;
            }
         }
      }

      /// <inheritdoc />
      public int? LicensedSlotLimit
      {
         get
         {
            using(LockHelper.Enter(_sync))
            {
               return _totalSlotLimit;
            }
         }
      }

      /// <inheritdoc />
      public bool ShouldBeInUse(IDevice device)
      {
         // Flow: under _sync the session is created or updated, all sessions are reranked, and
         // this one is evaluated. If a registration is needed, it runs with the lock released. Its
         // normalized outcome is then applied and the session is evaluated again with registration
         // disabled, so each call makes at most one round of web requests. Any exception returns
         // true, so a failure inside this service lets the device record.
         try
         {
            bool raiseChanged = false;
            List<PendingLogout> pendingLogouts = new();
            RegistrationAttempt? registrationAttempt = null;
            bool decision;
            string decisionLog = null;

            LicenseUsageSession sessionSnapshot = null;

            using(LockHelper.Enter(_sync))
            {
               var session = GetOrCreateSession(device, out bool sessionChanged);
               sessionSnapshot = session;
               raiseChanged |= sessionChanged;

               UpdateSessionMetadata(session, device);

               if(ApplyPriorityBudgetLocked(out var budgetPendingLogouts))
               {
                  raiseChanged = true;
               }

               pendingLogouts.AddRange(budgetPendingLogouts);

               // The decision returned here is final unless a registration attempt is produced. In
               // that case it is recomputed after the server answers.
               decision = EvaluateSession(session, ref raiseChanged, true, pendingLogouts, out registrationAttempt);

               if(registrationAttempt == null)
               {
                  // With a registration pending, the log line is built after the outcome has been
                  // applied instead.
                  decisionLog = BuildDecisionLog(session, decision);
               }
            }

            FlushPendingLogouts(pendingLogouts);

            if(registrationAttempt != null)
            {
               var outcome = ExecuteRegistrationAttempt(registrationAttempt.Value);

               using(LockHelper.Enter(_sync))
               {
                  // Normalized under the lock because licenses may have been reloaded while the
                  // request was running.
                  var normalizedOutcome = NormalizeRegistrationOutcome(outcome);

                  if(TryApplyRegistrationOutcome(registrationAttempt.Value, normalizedOutcome, pendingLogouts)
                     && _sessions.TryGetValue(registrationAttempt.Value.Session.CompositeIdentifier, out var session))
                  {
                     ApplyRegistrationResult(session, normalizedOutcome.Result, ref raiseChanged, true);
                     // allowRegistration is false, so this second evaluation cannot start another
                     // web call within the same check.
                     decision = EvaluateSession(session, ref raiseChanged, false, pendingLogouts, out _);
                     decisionLog = BuildDecisionLog(session, decision);
                  }
                  else if(sessionSnapshot != null && _sessions.TryGetValue(sessionSnapshot.CompositeIdentifier, out var currentSession))
                  {
                     decision = EvaluateSession(currentSession, ref raiseChanged, false, pendingLogouts, out _);
                     decisionLog = BuildDecisionLog(currentSession, decision);
                  }
               }

               FlushPendingLogouts(pendingLogouts);
            }

            if(raiseChanged)
            {
               RaiseChanged();
            }

            if(!string.IsNullOrWhiteSpace(decisionLog))
            {
               Logging.Debug(decisionLog);
            }

            if(decision)
            {
               using(LockHelper.Enter(_sync))
               {
                  // Clearing the flag lets the next denial of this device write a new
                  // slot-unavailable entry.
                  ResetLoggedLicenseSlotUnavailable(device.Identifier);
               }
            }


            return decision;
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
            return true;
         }
      }

      /// <summary>
      /// True when any session for the device exists and is not Denied. A session still in None
      /// counts as holding a slot. A null device returns false, test mode always returns true, and
      /// an error returns false.
      /// </summary>
      public bool HasActiveSlotForDevice(IDevice device)
      {
         if(device is null)
         {
            return false;
         }

         if(CoreInitializer.TESTMODE)
         {
            return true;
         }

         try
         {
            using(LockHelper.Enter(_sync))
            {
               foreach(var session in _sessions.Values)
               {
                  if(session.Device?.Identifier == device.Identifier && session.State != SessionState.Denied)
                  {
                     return true;
                  }
               }
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }

         return false;
      }

      /// <inheritdoc />
      public void OnBeingInUseStarted(IDevice device)
      {
         // Counts a usage start and decides the session's state at once. The order of checks is:
         // test mode, no priority slot (deny and force-stop), free slot (drop the paid context),
         // no license (online), then a paid registration. Only the last case makes a web call,
         // which runs after the lock is released.
         try
         {
            bool raiseChanged = false;
            List<PendingLogout> pendingLogouts = new();
            RegistrationAttempt? registrationAttempt = null;
            LicenseUsageSession incrementedSession = null;

            using(LockHelper.Enter(_sync))
            {
               var session = GetOrCreateSession(device, out bool sessionChanged);
               incrementedSession = session;
               raiseChanged |= sessionChanged;

               UpdateSessionMetadata(session, device);
               // A session that is in use again must not be dropped as a stale visible-only entry.
               session.KeepVisibleWhileInactive = false;
               // The usage is counted before ranking. The budget ranks by configuration order, not
               // by use, so a count above zero does not raise the session's rank.
               session.IncrementUsage();

               if(ApplyPriorityBudgetLocked(out var budgetPendingLogouts))
               {
                  raiseChanged = true;
               }

               pendingLogouts.AddRange(budgetPendingLogouts);

               if(CoreInitializer.TESTMODE)
               {
                  session.ClearContext();
                  session.HasPrioritySlot = true;
                  session.State = SessionState.RegisteredOnline;
                  session.ForceStopRequested = false;
                  raiseChanged = true;
               }
               else if(!CanUseLicensedOfflineModeLocked() && _totalSlotLimit is int slotLimit && !session.HasPrioritySlot)
               {
                  session.State = SessionState.Denied;
                  session.ForceStopRequested = true;
               }
               else if(session.UsesFreeLicenseSlot)
               {
                  // The free-slot session must not keep a paid registration, so any paid context
                  // is logged out.
                  if(ClearPaidContextAndQueueLogout(session, pendingLogouts))
                  {
                     raiseChanged = true;
                  }

                  session.State = SessionState.RegisteredOnline;
                  session.ForceStopRequested = false;
               }
               else if(_licenseContexts.Count == 0)
               {
                  session.State = SessionState.RegisteredOnline;
                  session.ForceStopRequested = false;
               }
               else if(TryCreateRegistrationAttempt(session, session.Context, out var attempt))
               {
                  registrationAttempt = attempt;
               }
               else
               {
                  session.State = SessionState.RegisteredOnline;
                  session.ForceStopRequested = false;
               }

               // Always raised because the usage count changed, even when no state changed.
               raiseChanged = true;
            }

            FlushPendingLogouts(pendingLogouts);

            if(registrationAttempt != null)
            {
               var outcome = ExecuteRegistrationAttempt(registrationAttempt.Value);
               using(LockHelper.Enter(_sync))
               {
                  var normalizedOutcome = NormalizeRegistrationOutcome(outcome);

                  if(TryApplyRegistrationOutcome(registrationAttempt.Value, normalizedOutcome, pendingLogouts)
                     && incrementedSession != null
                     && _sessions.TryGetValue(incrementedSession.CompositeIdentifier, out var session))
                  {
                     // Denials here are not written to the event log (logOnDenied is false). The
                     // result only updates the session state.
                     _ = ApplyRegistrationResult(session, normalizedOutcome.Result, ref raiseChanged, false);
                  }
               }

               FlushPendingLogouts(pendingLogouts);
            }

            if(raiseChanged)
            {
               RaiseChanged();
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <inheritdoc />
      public void OnBeingInUseStopped(IDevice device)
      {
         // Counts a usage stop. When the count reaches zero and the session can be removed, its
         // paid license is logged out after the lock is released, and the reranking may give the
         // freed slot to the next session in order.
         try
         {
            LicenseUsageSession session = null;
            bool raiseChanged = false;
            List<PendingLogout> pendingLogouts = new();
            bool deviceBecameInactive = false;

            using(LockHelper.Enter(_sync))
            {
               var key = GetDeviceSessionKey(device);
               if(_sessions.TryGetValue(key, out session))
               {
                  session.CameraName = BuildCameraName(device);
                  session.DecrementUsage();
                  // A denied session with an enabled recording configuration stays listed, and
                  // then no logout is sent for it.
                  if(TryRemoveInactiveSessionLocked(key, session))
                  {
                     deviceBecameInactive = true;
                  }
                  raiseChanged = true;
               }

               if(ApplyPriorityBudgetLocked(out var budgetPendingLogouts))
               {
                  raiseChanged = true;
               }
               pendingLogouts.AddRange(budgetPendingLogouts);
            }

            if(session != null && deviceBecameInactive)
            {
               // The removed session object still holds its context and device identifier, which
               // TrySendLogout uses.
               TrySendLogout(session);
            }

            FlushPendingLogouts(pendingLogouts);

            if(raiseChanged)
            {
               RaiseChanged();
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <inheritdoc />
      public void OnBeingInUseNotRequired(IDevice device)
      {
         // Unlike OnBeingInUseStopped, this does not decrement. It removes the session only when
         // the count is already zero, and reranks only when a session exists for the device.
         try
         {
            bool raiseChanged = false;
            LicenseUsageSession sessionSnapshot = null;
            List<PendingLogout> pendingLogouts = new();
            bool deviceBecameInactive = false;

            using(LockHelper.Enter(_sync))
            {
               var key = GetDeviceSessionKey(device);
               if(_sessions.TryGetValue(key, out var session))
               {
                  session.CameraName = BuildCameraName(device);
                  if(TryRemoveInactiveSessionLocked(key, session))
                  {
                     sessionSnapshot = session;
                     deviceBecameInactive = true;
                     raiseChanged = true;
                  }
                  if(ApplyPriorityBudgetLocked(out var budgetPendingLogouts))
                  {
                     raiseChanged = true;
                  }
                  pendingLogouts.AddRange(budgetPendingLogouts);
               }
            }

            if(sessionSnapshot != null && deviceBecameInactive)
            {
               TrySendLogout(sessionSnapshot);
            }

            FlushPendingLogouts(pendingLogouts);

            if(raiseChanged)
            {
               RaiseChanged();
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <inheritdoc />
      public void ResetSlotUnavailableReportingState(IDevice device)
      {
         try
         {
            using(LockHelper.Enter(_sync))
            {
               // Lets the next denial of this device write a new slot-unavailable entry.
               ResetLoggedLicenseSlotUnavailable(device.Identifier);
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <inheritdoc />
      public IReadOnlyList<LicenseUsageEntry> GetLocalUsageSnapshot()
      {
         // Builds entries from local sessions only, with no server call. A session without a
         // device identifier gets one from its context. A session with no context gets the
         // lowercased checksum of its composite identifier and the user hash, which stays stable
         // but was never sent to the server.
         Dictionary<Guid, int> deviceOrder;

         using(LockHelper.Enter(_sync))
         {
            // Sessions kept only for display are dropped first once their reason for staying has
            // gone.
            RemoveInactiveSessionsThatShouldNoLongerBeVisibleLocked();

            (deviceOrder, _) = BuildHierarchyMaps();

            return _sessions.Values
               .Select(session =>
               {
                  var recordingStartUtc = session.RecordingStartedAtUtc ?? session.CreatedAtUtc;
                  // With no heartbeat yet, the recording start (or the session creation) is shown
                  // as last seen.
                  var heartbeatUtc = session.LastServerHeartbeatUtc != DateTime.MinValue
                     ? session.LastServerHeartbeatUtc
                     : recordingStartUtc;
                  var licenseKeyHash = session.Context?.LicenseKeyHash ?? string.Empty;
                  var deviceIdentifier = session.DeviceIdentifier;
                  if(string.IsNullOrEmpty(deviceIdentifier))
                  {
                     if(session.Context != null)
                     {
                        deviceIdentifier = session.GetOrCreateDeviceIdentifier(session.Context);
                     }
                     else
                     {
                        deviceIdentifier = ChecksumHelper.GetCalculatedMD5(session.CompositeIdentifier + _userHash).ToLowerInvariant();
                     }
                  }
                  var priorityIndex = GetDevicePriorityIndex(session.Device.Identifier, deviceOrder);

                  const bool isLocal = true;
                  var isOfflineState = session.State == SessionState.OfflineGranted;
                  // For this display any state other than Denied counts as holding a slot,
                  // whatever the HasPrioritySlot flag says.
                  var hasPrioritySlot = session.State != SessionState.Denied;

                  return new LicenseUsageEntry(
                     licenseKeyHash,
                     deviceIdentifier,
                     _currentComputerName,
                     _computerIdHash,
                     session.CameraName,
                     string.Empty,
                     recordingStartUtc,
                     heartbeatUtc,
                     isLocal,
                     isOfflineState,
                     hasPrioritySlot,
                     priorityIndex);
               })
               .ToList();
         }
      }

      /// <inheritdoc />
      public async Task<IReadOnlyList<LicenseUsageEntry>> GetUsageSnapshotAsync(CancellationToken cancellationToken = default)
      {
         // Without a license there is nothing to ask the server, so the local snapshot is returned
         // at once. Otherwise the blocking web requests run on a pool thread.
         if(!_hasLicense)
         {
            return GetLocalUsageSnapshot();
         }

         return await Task.Run(() => BuildUsageSnapshot(cancellationToken), cancellationToken).ConfigureAwait(false);
      }

      /// <inheritdoc />
      public void RefreshComputerName()
      {
         // When the sanitized configured name differs from the current one, it is stored and every
         // session with a license re-registers, so the server receives the new name.
         // TryCreateRegistrationAttempt skips free-slot sessions. Outcomes are applied only when
         // still current, and their denials are not logged.
         bool raiseChanged = false;
         List<PendingLogout> pendingLogouts = new();
         List<RegistrationAttempt> registrationAttempts = new();

         using(LockHelper.Enter(_sync))
         {
            var sanitized = SanitizeComputerName(_iniConfiguration.LicenseComputerName);
            if(!string.Equals(_currentComputerName, sanitized, StringComparison.Ordinal))
            {
               _currentComputerName = sanitized;

               if(_hasLicense && _licenseContexts.Count > 0)
               {
                  foreach(var session in _sessions.Values)
                  {
                     if(TryCreateRegistrationAttempt(session, session.Context, out var attempt))
                     {
                        registrationAttempts.Add(attempt);
                     }
                  }
               }

               raiseChanged = true;
            }
         }

         if(registrationAttempts.Count > 0)
         {
            var outcomes = new List<(RegistrationAttempt attempt, RegistrationOutcome outcome)>(registrationAttempts.Count);
            foreach(var attempt in registrationAttempts)
            {
               outcomes.Add((attempt, ExecuteRegistrationAttempt(attempt)));
            }

            using(LockHelper.Enter(_sync))
            {
               foreach(var (attempt, outcome) in outcomes)
               {
                  var normalizedOutcome = NormalizeRegistrationOutcome(outcome);

                  if(TryApplyRegistrationOutcome(attempt, normalizedOutcome, pendingLogouts)
                     && _sessions.TryGetValue(attempt.Session.CompositeIdentifier, out var session))
                  {
                     _ = ApplyRegistrationResult(session, normalizedOutcome.Result, ref raiseChanged, false);
                  }
               }
            }
         }

         FlushPendingLogouts(pendingLogouts);

         if(raiseChanged)
         {
            RaiseChanged();
         }
      }

      /// <inheritdoc />
      public void RefreshDeviceNameSharing()
      {
         // Recomputes every session's camera name for the current sharing setting. No server call
         // is made, so the new name reaches the server with the session's next registration.
         bool raiseChanged = false;

         using(LockHelper.Enter(_sync))
         {
            foreach(var session in _sessions.Values)
            {
               var cameraName = BuildCameraName(session.Device);
               if(!string.Equals(session.CameraName, cameraName, StringComparison.Ordinal))
               {
                  session.CameraName = cameraName;
                  raiseChanged = true;
               }
            }
         }

         if(raiseChanged)
         {
            RaiseChanged();
         }
      }

      #region IDisposable

      /// <summary>
      /// Only stops the timer. The callback also checks _disposed, so a callback that fires after
      /// this call returns at once. Sessions are not logged out here.
      /// </summary>
      public void Dispose()
      {
         if(_disposed)
         {
            return;
         }

         _disposed = true;
         _syncTimer.Dispose();
      }

      #endregion

      /// <summary>
      /// The out flag is true only when a new session was created. The new session keeps the
      /// default slot flags until the caller reranks.
      /// </summary>
      private LicenseUsageSession GetOrCreateSession(IDevice device, out bool raiseChanged)
      {
         raiseChanged = false;

         var key = GetDeviceSessionKey(device);
         if(_sessions.TryGetValue(key, out var session))
         {
            return session;
         }

         var cameraName = BuildCameraName(device);
         session = new LicenseUsageSession(device, key, cameraName);
         _sessions[key] = session;
         raiseChanged = true;
         return session;
      }

      /// <summary>
      /// A session is removed only at zero usage. A denied session whose device still has an
      /// enabled recording configuration is kept and marked visible, so the denial stays listed.
      /// The return value is true only when the session was actually removed.
      /// </summary>
      private bool TryRemoveInactiveSessionLocked(string sessionKey, LicenseUsageSession session)
      {
         if(session.ActiveUsageCount != 0)
         {
            return false;
         }

         if(session.State == SessionState.Denied && HasEnabledRecordingConfiguration(session.Device.Identifier))
         {
            session.KeepVisibleWhileInactive = true;
            return false;
         }

         session.KeepVisibleWhileInactive = false;
         _sessions.Remove(sessionKey);
         return true;
      }

      /// <summary>
      /// Drops visible-only sessions that are idle and either no longer Denied or no longer backed
      /// by an enabled recording configuration. Keys are collected first because the dictionary
      /// cannot change while it is being enumerated. The configuration scan runs only when such a
      /// session exists.
      /// </summary>
      private bool RemoveInactiveSessionsThatShouldNoLongerBeVisibleLocked()
      {
         HashSet<Guid> enabledRecordingDeviceIds = null;
         List<string>? staleSessionKeys = null;

         foreach(var sessionEntry in _sessions)
         {
            var session = sessionEntry.Value;

            if(!session.KeepVisibleWhileInactive || session.ActiveUsageCount != 0)
            {
               continue;
            }

            enabledRecordingDeviceIds ??= GetEnabledRecordingDeviceIds();
            if(session.State != SessionState.Denied || !enabledRecordingDeviceIds.Contains(session.Device.Identifier))
            {
               (staleSessionKeys ??= new List<string>()).Add(sessionEntry.Key);
            }
         }

         if(staleSessionKeys is null)
         {
            return false;
         }

         foreach(var sessionKey in staleSessionKeys)
         {
            if(_sessions.TryGetValue(sessionKey, out var session))
            {
               session.KeepVisibleWhileInactive = false;
            }

            _sessions.Remove(sessionKey);
         }

         return true;
      }

      private bool HasEnabledRecordingConfiguration(Guid deviceIdentifier)
      {
         try
         {
            // Any error while reading the configuration counts as "no enabled configuration", so
            // the session is removed instead of kept.
            return GetEnabledRecordingDeviceIds().Contains(deviceIdentifier);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
            return false;
         }
      }

      /// <summary>
      /// Walks every device and recording configuration pair in the configuration tree. A device
      /// counts when at least one of its configurations is enabled.
      /// </summary>
      private HashSet<Guid> GetEnabledRecordingDeviceIds()
      {
         var enabledDeviceIds = new HashSet<Guid>();
         foreach(var (device, recordingConfiguration) in _appRuntime.Configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively())
         {
            if(recordingConfiguration.IsEnabled)
            {
               enabledDeviceIds.Add(device.Identifier);
            }
         }

         return enabledDeviceIds;
      }

      /// <summary>
      /// The caller holds _sync. Assigns the slots in rank order: index 0 takes the free slot,
      /// indices below the limit take paid slots, and all the rest are denied and marked for
      /// force-stop. Paid contexts of sessions moved to the free slot or over the limit are queued
      /// for logout. The method returns whether any session flag or state changed.
      /// </summary>
      private bool ApplyPriorityBudgetLocked(out List<PendingLogout> pendingLogouts)
      {
         pendingLogouts = new List<PendingLogout>();
         bool raiseChanged = false;

         if(_sessions.Count == 0)
         {
            return false;
         }

         // In licensed offline mode, or with no limit, every session gets a slot. A denied session
         // returns to None and is no longer marked for force-stop.
         if(CanUseLicensedOfflineModeLocked() || _totalSlotLimit is null)
         {
            raiseChanged = false;
            foreach(var session in _sessions.Values)
            {
               if(!session.HasPrioritySlot)
               {
                  session.HasPrioritySlot = true;
                  if(session.State == SessionState.Denied)
                  {
                     session.State = SessionState.None;
                     session.ForceStopRequested = false;
                  }
                  raiseChanged = true;
               }
            }

            if(RemoveInactiveSessionsThatShouldNoLongerBeVisibleLocked())
            {
               raiseChanged = true;
            }

            return raiseChanged;
         }

         // Clamped so that a negative limit denies everyone instead of breaking the comparisons.
         // The free slot never exceeds the total.
         var totalSlots = Math.Max(0, _totalSlotLimit.Value);
         var freeSlotUsage = Math.Min(totalSlots, FreeSlotLimit);

         (var deviceOrder, var configurationOrder) = BuildHierarchyMaps();

         // Sessions are ranked by the device's position in the configuration tree, then by
         // configuration priority (the same for every session), then by creation time, with the
         // key as the final tie-breaker. Devices missing from the configuration rank last.
         var orderedSessions = _sessions.Values
            .OrderBy(session => GetDevicePriorityIndex(session.Device.Identifier, deviceOrder))
            .ThenBy(session => GetSessionConfigurationPriority(session, configurationOrder))
            .ThenBy(session => session.CreatedAtUtc)
            .ThenBy(session => session.CompositeIdentifier, StringComparer.Ordinal)
            .ToList();

         raiseChanged = false;

         var assignedSlotCount = 0;

         for(var i = 0; i < orderedSessions.Count; i++)
         {
            var session = orderedSessions[i];
            // Example with a limit of 3: index 0 takes the free slot, indices 1 and 2 take paid
            // slots, and index 3 onward is denied.
            var assignSlot = i < totalSlots;
            var useFreeSlot = i < totalSlots && i < freeSlotUsage;

            if(assignSlot)
            {
               if(!session.HasPrioritySlot)
               {
                  session.HasPrioritySlot = true;
                  raiseChanged = true;
               }

               if(session.UsesFreeLicenseSlot != useFreeSlot)
               {
                  var previouslyUsedPaidSlot = session.UsesFreeLicenseSlot;
                  session.UsesFreeLicenseSlot = useFreeSlot;
                  raiseChanged = true;

                  // A session that was on the free slot and now takes a paid slot, while licenses
                  // exist, is reset so that it registers with the server.
                  if(previouslyUsedPaidSlot && !useFreeSlot && _licenseContexts.Count > 0)
                  {
                     if(RequirePaidRegistration(session))
                     {
                        raiseChanged = true;
                     }
                  }
               }

               // The free-slot session must not keep a paid registration. It is marked online
               // without any server contact.
               if(useFreeSlot)
               {
                  if(ClearPaidContextAndQueueLogout(session, pendingLogouts))
                  {
                     raiseChanged = true;
                  }

                  if(session.State != SessionState.RegisteredOnline || session.ForceStopRequested)
                  {
                     session.State = SessionState.RegisteredOnline;
                     session.ForceStopRequested = false;
                     raiseChanged = true;
                  }
               }
               else if(session.State == SessionState.Denied)
               {
                  session.State = SessionState.None;
                  session.ForceStopRequested = false;
                  session.ClearContext();
                  raiseChanged = true;
               }
            }
            else
            {
               // Over the limit: the session loses its slot and any paid registration and is
               // marked for force-stop. The slot-unavailable event is logged only when the session
               // was not already denied.
               if(session.HasPrioritySlot)
               {
                  session.HasPrioritySlot = false;
                  raiseChanged = true;
               }

               if(ClearPaidContextAndQueueLogout(session, pendingLogouts))
               {
                  raiseChanged = true;
               }

               if(session.UsesFreeLicenseSlot)
               {
                  session.UsesFreeLicenseSlot = false;
                  raiseChanged = true;
               }

               var wasDenied = session.State == SessionState.Denied;

               if(session.State != SessionState.Denied)
               {
                  session.State = SessionState.Denied;
                  raiseChanged = true;
               }

               if(!session.ForceStopRequested)
               {
                  session.ForceStopRequested = true;
                  raiseChanged = true;
               }

               if(!wasDenied)
               {
                  LogLicenseSlotUnavailable(session);
               }
            }
         }

         // Sessions kept only for display may have become unlisted after this pass.
         if(RemoveInactiveSessionsThatShouldNoLongerBeVisibleLocked())
         {
            raiseChanged = true;
         }

         return raiseChanged;
      }

      /// <summary>
      /// The logout is queued before ClearContext, which empties the device identifier it needs.
      /// Returns true only when a context existed.
      /// </summary>
      private static bool ClearPaidContextAndQueueLogout(LicenseUsageSession session, List<PendingLogout> pendingLogouts)
      {
         if(session.Context == null)
         {
            return false;
         }

         AddPendingLogout(session.Context.LicenseKeyHash, session.DeviceIdentifier, pendingLogouts);
         session.ClearContext();
         return true;
      }

      private static void AddPendingLogout(string licenseKeyHash, string deviceIdentifier, List<PendingLogout> pendingLogouts)
      {
         // A logout needs both parts, so a session without a device identifier queues nothing.
         if(string.IsNullOrWhiteSpace(licenseKeyHash) || string.IsNullOrWhiteSpace(deviceIdentifier))
         {
            return;
         }

         pendingLogouts.Add(new PendingLogout(licenseKeyHash, deviceIdentifier));
      }

      /// <summary>
      /// Prepares a session for a fresh paid registration. Resetting the heartbeat marks any later
      /// online state as due for renewal. Returns whether the license or the state changed; the
      /// heartbeat reset alone does not count.
      /// </summary>
      private static bool RequirePaidRegistration(LicenseUsageSession session)
      {
         bool changed = false;

         if(session.Context != null)
         {
            session.ClearContext();
            changed = true;
         }

         if(session.State != SessionState.None)
         {
            session.State = SessionState.None;
            changed = true;
         }

         if(session.ForceStopRequested)
         {
            session.ForceStopRequested = false;
            changed = true;
         }

         session.LastServerHeartbeatUtc = DateTime.MinValue;
         return changed;
      }

      /// <summary>
      /// Device rank is the device's position in the recursive configuration walk. Each device also
      /// gets a map from configuration id to its position in that device's list. A device with a
      /// null list gets an empty map.
      /// </summary>
      private (Dictionary<Guid, int> deviceOrder, Dictionary<Guid, Dictionary<Guid, int>> configurationOrder) BuildHierarchyMaps()
      {
         var devices = _appRuntime.Configuration.GetAllDevicesRecursively();
         var deviceOrder = new Dictionary<Guid, int>();
         var configurationOrder = new Dictionary<Guid, Dictionary<Guid, int>>();

         var deviceIndex = 0;
         foreach(var device in devices)
         {
            deviceOrder[device.Identifier] = deviceIndex++;

            var configMap = new Dictionary<Guid, int>();
            var configs = device.RecordingConfigurations ?? new ObservableCollection<IRecordingConfiguration>();
            for(var i = 0; i < configs.Count; i++)
            {
               configMap[configs[i].Identifier] = i;
            }

            configurationOrder[device.Identifier] = configMap;
         }

         return (deviceOrder, configurationOrder);
      }

      private static int GetDevicePriorityIndex(Guid deviceId, Dictionary<Guid, int> deviceOrder)
      {
         // Devices missing from the configuration rank as int.MaxValue, after every known device.
         return deviceOrder.TryGetValue(deviceId, out var index) ? index : int.MaxValue;
      }

      /// <summary>
      /// Returns int.MaxValue when either the device or the configuration is unknown.
      /// </summary>
      private static int GetConfigurationPriorityIndex(Guid deviceId, Guid configurationId, Dictionary<Guid, Dictionary<Guid, int>> configurationOrder)
      {
         if(configurationOrder.TryGetValue(deviceId, out var map) && map.TryGetValue(configurationId, out var index))
         {
            return index;
         }

         return int.MaxValue;
      }

      /// <summary>
      /// Returns int.MaxValue for every session, so this key never separates two sessions and the
      /// ranking falls through to creation time.
      /// </summary>
      private static int GetSessionConfigurationPriority(LicenseUsageSession session, Dictionary<Guid, Dictionary<Guid, int>> configurationOrder)
      {
         return int.MaxValue;
      }

      /// <summary>
      /// The caller holds _sync and has already run the budget. Checks run in order: test mode,
      /// licensed offline, no limit, no priority slot, free slot, no license, then the session
      /// state. When allowRegistration is true and the server must be asked, the method returns the
      /// attempt through registrationAttempt. The boolean it returns is the decision before that
      /// answer arrives.
      /// </summary>
      private bool EvaluateSession(
         LicenseUsageSession session,
         ref bool raiseChanged,
         bool allowRegistration,
         List<PendingLogout> pendingLogouts,
         out RegistrationAttempt? registrationAttempt)
      {
         registrationAttempt = null;

         if(CoreInitializer.TESTMODE)
         {
            var changed = false;

            if(!session.HasPrioritySlot)
            {
               session.HasPrioritySlot = true;
               changed = true;
            }

            if(session.State != SessionState.RegisteredOnline || session.ForceStopRequested)
            {
               session.State = SessionState.RegisteredOnline;
               session.ForceStopRequested = false;
               changed = true;
            }

            if(changed)
            {
               raiseChanged = true;
            }

            return true;
         }

         if(CanUseLicensedOfflineModeLocked())
         {
            if(session.State != SessionState.OfflineGranted || session.ForceStopRequested)
            {
               session.State = SessionState.OfflineGranted;
               session.ForceStopRequested = false;
               raiseChanged = true;
            }

            return true;
         }

         if(_totalSlotLimit is null)
         {
            return true;
         }

         // Denied here only when the budget gave no slot. The event is logged when the session
         // enters the denied state.
         if(!session.HasPrioritySlot)
         {
            var wasDenied = session.State == SessionState.Denied;
            if(session.State != SessionState.Denied || !session.ForceStopRequested)
            {
               session.State = SessionState.Denied;
               session.ForceStopRequested = true;
               raiseChanged = true;
            }

            if(!wasDenied)
            {
               LogLicenseSlotUnavailable(session);
            }

            return false;
         }

         if(session.UsesFreeLicenseSlot)
         {
            if(ClearPaidContextAndQueueLogout(session, pendingLogouts))
            {
               raiseChanged = true;
            }

            if(session.State != SessionState.RegisteredOnline || session.ForceStopRequested)
            {
               session.State = SessionState.RegisteredOnline;
               session.ForceStopRequested = false;
               raiseChanged = true;
            }

            return true;
         }

         if(_licenseContexts.Count == 0)
         {
            if(session.State != SessionState.RegisteredOnline || session.ForceStopRequested)
            {
               session.State = SessionState.RegisteredOnline;
               session.ForceStopRequested = false;
               raiseChanged = true;
            }

            return true;
         }

         switch(session.State)
         {
            case SessionState.RegisteredOnline:
               // A renewal starts only when the last heartbeat is older than five minutes.
               // Meanwhile the session stays allowed unless it is marked for force-stop.
               if(DateTime.UtcNow - session.LastServerHeartbeatUtc > _heartbeatInterval)
               {
                  if(allowRegistration && TryCreateRegistrationAttempt(session, session.Context, out var renewalAttempt))
                  {
                     registrationAttempt = renewalAttempt;
                  }
               }
               return !session.ForceStopRequested;

            case SessionState.OfflineGranted:
            case SessionState.None:
            case SessionState.Denied:
            default:
               // None, OfflineGranted and Denied all try to register. Until an answer arrives,
               // only Denied returns false.
               if(allowRegistration && TryCreateRegistrationAttempt(session, session.Context, out var attempt))
               {
                  registrationAttempt = attempt;
               }

               return session.State != SessionState.Denied;
         }
      }

      /// <summary>
      /// Writes one slot-unavailable event per device until the flag is reset. With no event log
      /// service nothing is recorded and the device stays unflagged, so a later denial can still
      /// log. A blank camera name is rebuilt from the device.
      /// </summary>
      private void LogLicenseSlotUnavailable(LicenseUsageSession session)
      {
         try
         {
            var eventLogService = GlobalShelf.TryGetFromShelf<IEventLogService>();
            if(eventLogService == null)
            {
               return;
            }

            if(_loggedSlotUnavailableDeviceIds.Contains(session.Device.Identifier))
            {
               return;
            }

            var logDeviceName = string.IsNullOrWhiteSpace(session.CameraName) ? BuildCameraName(session.Device) : session.CameraName;

            eventLogService.AddLogEntry(new LicenseSlotUnavailableEventLogEntry(
               DateTime.Now,
               new[] { logDeviceName, string.Empty },
               new[] { session.Device.Identifier }));

            _loggedSlotUnavailableDeviceIds.Add(session.Device.Identifier);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      private void ResetLoggedLicenseSlotUnavailable(Guid deviceIdentifier)
      {
         _loggedSlotUnavailableDeviceIds.Remove(deviceIdentifier);
      }

      /// <summary>
      /// Builds the list of licenses to try. The session's current license comes first, then every
      /// other license in key order, each hash once. LastAttemptUtc is stamped so that the result
      /// can be matched later. Returns false in test mode, without a license, or for free-slot
      /// sessions.
      /// </summary>
      private bool TryCreateRegistrationAttempt(LicenseUsageSession session, LicenseContext preferredContext, out RegistrationAttempt attempt)
      {
         attempt = default;

         if(CoreInitializer.TESTMODE)
         {
            return false;
         }

         if(!_hasLicense || _licenseContexts.Count == 0)
         {
            return false;
         }

         // Free slot sessions should never communicate with the remote server
         if(session.UsesFreeLicenseSlot)
         {
            return false;
         }

         // A preferred license that no longer exists is dropped from the session before the
         // candidates are built.
         if(preferredContext != null && !_licenseContextByHash.ContainsKey(preferredContext.LicenseKeyHash))
         {
            session.ClearContext();
         }

         var attemptUtc = DateTime.UtcNow;
         session.LastAttemptUtc = attemptUtc;
         var compositeIdentifier = session.CompositeIdentifier;
         var cameraName = session.CameraName;
         // A session that is not recording reports its creation time as the start.
         var startedAtUtc = session.RecordingStartedAtUtc ?? session.CreatedAtUtc;
         var currentComputerName = _currentComputerName;


         var candidates = new List<RegistrationCandidate>(_licenseContexts.Count + 1);
         var attempted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

         // The device identifier is computed the same way as in GetOrCreateDeviceIdentifier, so a
         // later AssignContext stores this same value.
         void AddCandidate(LicenseContext context)
         {
            if(!attempted.Add(context.LicenseKeyHash))
            {
               return;
            }

            var deviceIdentifier = ChecksumHelper.GetCalculatedMD5(compositeIdentifier + context.LicenseKeyHash).ToLowerInvariant();
            int? daysUntilLicenseExpires = TryGetDaysUntilLicenseExpires(context);
            candidates.Add(new RegistrationCandidate(context, deviceIdentifier, cameraName, startedAtUtc, daysUntilLicenseExpires));
         }

         if(preferredContext != null && _licenseContextByHash.TryGetValue(preferredContext.LicenseKeyHash, out var preferredLookup))
         {
            AddCandidate(preferredLookup);
         }

         foreach(var context in _licenseContexts)
         {
            AddCandidate(context);
         }

         if(candidates.Count == 0)
         {
            return false;
         }

         attempt = new RegistrationAttempt(session, attemptUtc, currentComputerName, candidates);
         return true;
      }

      /// <summary>
      /// Rounds up and never returns less than 0. Example: 2.1 days left gives 3, and an expiry 2.5
      /// days in the past gives ceiling -2, clamped to 0. Any error gives null, which is passed on
      /// to the login request.
      /// </summary>
      private static int? TryGetDaysUntilLicenseExpires(LicenseContext context)
      {
         try
         {
            const int minDays = 0;
            var remainingDays = context.Confirmation.ExpireDate - DateTime.UtcNow;
            var fractionalDays = Math.Ceiling(remainingDays.TotalDays);
            return Math.Max(minDays, (int)fractionalDays);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
            return null;
         }
      }

      /// <summary>
      /// Candidates are tried in order, and the first Allowed or Offline result ends the loop. An
      /// Offline answer for the preferred license therefore leaves the other licenses untried. When
      /// every candidate is denied, the last denial is returned. With no candidates the result is a
      /// denial that clears the license.
      /// </summary>
      private RegistrationOutcome ExecuteRegistrationAttempt(RegistrationAttempt attempt)
      {
         RegistrationOutcome? lastFailure = null;

         foreach(var candidate in attempt.Candidates)
         {
            var outcome = TryRegisterCandidate(candidate, attempt.CurrentComputerName);
            if(outcome.Result == LicenseReservationResult.Allowed || outcome.Result == LicenseReservationResult.Offline)
            {
               return outcome;
            }

            lastFailure = outcome;
         }

         return lastFailure ?? new RegistrationOutcome(
            LicenseReservationResult.Denied,
            null,
            null,
            null,
            false,
            true);
      }

      /// <summary>
      /// Sends one login. An empty response means Offline. A response containing the denial text
      /// means Denied with the license cleared and online state. A response containing the
      /// acceptance text means Allowed. Any other response, or an exception, means Offline, and an
      /// exception also leaves the heartbeat unset.
      /// </summary>
      private RegistrationOutcome TryRegisterCandidate(RegistrationCandidate candidate, string currentComputerName)
      {
         try
         {
            var request = WebHelper.CreateWebRequest(WebConstants.GetLicenseUsageLoginURL(
                candidate.Context.LicenseKeyHash,
                _computerIdHash,
                _userHash,
                _softwareVersion,
                candidate.Context.MaxSlots,
                candidate.DaysUntilLicenseExpires,
                candidate.DeviceIdentifier,
                currentComputerName,
                candidate.CameraName,
                string.Empty,
                candidate.StartedAtUtc));

            var response = WebHelper.GetResponse(request);
            var heartbeatUtc = DateTime.UtcNow;

            if(string.IsNullOrEmpty(response))
            {
               return new RegistrationOutcome(LicenseReservationResult.Offline, candidate.Context, candidate.DeviceIdentifier, heartbeatUtc, true, false);
            }

            // The denial text is tested first, so a response that contains both texts is treated
            // as a denial.
            if(response.IndexOf("This is NOT fine.", StringComparison.OrdinalIgnoreCase) >= 0)
            {
               return new RegistrationOutcome(LicenseReservationResult.Denied, null, null, heartbeatUtc, false, true);
            }

            if(response.IndexOf("This is fine.", StringComparison.OrdinalIgnoreCase) >= 0)
            {
               return new RegistrationOutcome(LicenseReservationResult.Allowed, candidate.Context, candidate.DeviceIdentifier, heartbeatUtc, false, false);
            }

            return new RegistrationOutcome(LicenseReservationResult.Offline, candidate.Context, candidate.DeviceIdentifier, heartbeatUtc, true, false);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
            return new RegistrationOutcome(LicenseReservationResult.Offline, candidate.Context, candidate.DeviceIdentifier, null, true, false);
         }
      }

      /// <summary>
      /// Checks a server result against licenses that may have been reloaded during the request.
      /// With no license left the session is allowed and its license is cleared. A license missing
      /// from the lookup turns the result into a denial that clears the license. A result without a
      /// license passes unchanged.
      /// </summary>
      private RegistrationOutcome NormalizeRegistrationOutcome(RegistrationOutcome outcome)
      {
         if(!_hasLicense || _licenseContexts.Count == 0)
         {
            return new RegistrationOutcome(
               LicenseReservationResult.Allowed,
               outcome.Context,
               outcome.DeviceIdentifier,
               outcome.HeartbeatUtc,
               false,
               true);
         }

         if(outcome.Context == null)
         {
            return outcome;
         }

         if(!_licenseContextByHash.ContainsKey(outcome.Context.LicenseKeyHash))
         {
            return new RegistrationOutcome(
               LicenseReservationResult.Denied,
               outcome.Context,
               outcome.DeviceIdentifier,
               outcome.HeartbeatUtc,
               false,
               true);
         }

         return outcome;
      }

      /// <summary>
      /// Drops the outcome when the session was removed or replaced, when a newer attempt has
      /// started, or when the session no longer holds a paid slot. In the last case any license the
      /// server just registered is queued for logout. Otherwise the method stores the heartbeat,
      /// the offline flag and the license. Returns whether the outcome was applied.
      /// </summary>
      private bool TryApplyRegistrationOutcome(
         RegistrationAttempt attempt,
         RegistrationOutcome outcome,
         List<PendingLogout> pendingLogouts)
      {
         if(!_sessions.TryGetValue(attempt.Session.CompositeIdentifier, out var session) || !ReferenceEquals(session, attempt.Session))
         {
            return false;
         }

         if(session.LastAttemptUtc != attempt.AttemptUtc)
         {
            return false;
         }

         if(!session.HasPrioritySlot || session.UsesFreeLicenseSlot)
         {
            if(outcome.Context != null)
            {
               AddPendingLogout(outcome.Context.LicenseKeyHash, outcome.DeviceIdentifier, pendingLogouts);
            }

            return false;
         }

         if(outcome.HeartbeatUtc != null)
         {
            session.LastServerHeartbeatUtc = outcome.HeartbeatUtc.Value;
         }

         if(outcome.IsOffline != null)
         {
            _isOffline = outcome.IsOffline.Value;
         }

         // A denial or a cleared result logs out the license that the server reported and unbinds
         // the session.
         if(outcome.ClearContext || outcome.Context == null)
         {
            if(outcome.Context != null)
            {
               AddPendingLogout(outcome.Context.LicenseKeyHash, outcome.DeviceIdentifier, pendingLogouts);
            }

            session.ClearContext();
         }
         else
         {
            session.AssignContext(outcome.Context);
         }

         return true;
      }

      /// <summary>
      /// Turns the reservation result into a session state. Returns true for Allowed or Offline. A
      /// denial marks the session for force-stop and logs the event only when logOnDenied is set
      /// and the session was not already denied.
      /// </summary>
      private bool ApplyRegistrationResult(LicenseUsageSession session, LicenseReservationResult result, ref bool raiseChanged, bool logOnDenied)
      {
         switch(result)
         {
            case LicenseReservationResult.Allowed:
               if(session.State != SessionState.RegisteredOnline || session.ForceStopRequested)
               {
                  session.State = SessionState.RegisteredOnline;
                  session.ForceStopRequested = false;
                  raiseChanged = true;
               }

               return true;
            case LicenseReservationResult.Offline:
               if(session.State != SessionState.OfflineGranted || session.ForceStopRequested)
               {
                  session.State = SessionState.OfflineGranted;
                  session.ForceStopRequested = false;
                  raiseChanged = true;
               }

               return true;
            case LicenseReservationResult.Denied:
            default:
               var wasDenied = session.State == SessionState.Denied;
               if(session.State != SessionState.Denied || !session.ForceStopRequested)
               {
                  session.State = SessionState.Denied;
                  session.ForceStopRequested = true;
                  raiseChanged = true;
               }

               if(logOnDenied && !wasDenied)
               {
                  LogLicenseSlotUnavailable(session);
               }

               return false;
         }
      }

      private string BuildDecisionLog(LicenseUsageSession session, bool decision)
      {
         return $"LicenseUsageService.ShouldRecord - Decision: {decision}, Device: {session.CameraName}, DeviceId: {session.Device.Identifier}, SessionState: {session.State}, ForceStopRequested: {session.ForceStopRequested}, HasPrioritySlot: {session.HasPrioritySlot}, IsActive: {session.IsActive}, HasLicense: {_hasLicense}, Offline: {_isOffline}, SlotLimit: {_totalSlotLimit?.ToStringInvariant() ?? "null"}, LicenseKeyHash: {(session.Context?.LicenseKeyHash ?? "none")}";
      }

      /// <summary>
      /// Clears the list after sending, so a caller can reuse it for a second batch without sending
      /// the same logout twice, as ShouldBeInUse does.
      /// </summary>
      private void FlushPendingLogouts(List<PendingLogout> pendingLogouts)
      {
         if(pendingLogouts.Count == 0)
         {
            return;
         }

         foreach(var pending in pendingLogouts)
         {
            TrySendLogout(pending);
         }

         pendingLogouts.Clear();
      }

      /// <summary>
      /// Logout for a session that is being removed, using its current license and device
      /// identifier.
      /// </summary>
      private void TrySendLogout(LicenseUsageSession session)
      {
         if(!_hasLicense)
         {
            return;
         }

         // Free slot sessions should never communicate with the remote server
         // No logout needed as they never logged in
         var context = session.Context;
         if(context == null)
         {
            return;
         }

         try
         {
            var request = WebHelper.CreateWebRequest(
                WebConstants.GetLicenseUsageLogoutURL(
                   context.LicenseKeyHash,
                   _computerIdHash,
                   _userHash,
                   session.DeviceIdentifier));

            _ = WebHelper.GetResponse(request);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <summary>
      /// Periodic cycle: refresh stored confirmations according to the backoff, reload licenses and
      /// rerank, then retry sessions that are offline or denied. After the retry results the method
      /// collects sessions to stop again, sends the logouts, raises the change event and finally
      /// stops the collected sessions, all with the lock released.
      /// </summary>
      private void SyncTimerCallback(object state)
      {
         if(_disposed)
         {
            return;
         }

         TryRefreshStoredLicenseConfirmationsFromServer(suppressExpectedFailureLogging: true);

         List<LicenseUsageSession> sessionsToStop = [];
         List<PendingLogout> pendingLogouts;
         bool raiseChanged = false;
         List<RegistrationAttempt> registrationAttempts = [];

         using(LockHelper.Enter(_sync))
         {
            (raiseChanged, pendingLogouts) = ReloadLicensesInternal();

            // Load stop sessions after the license reload so normalization cannot be overridden.
            sessionsToStop = GetSessionsRequiringStopLocked();

            foreach(var session in _sessions.Values)
            {
               // Only offline or denied sessions are retried here. Online sessions renew from
               // EvaluateSession.
               if(session.State != SessionState.OfflineGranted && session.State != SessionState.Denied)
               {
                  continue;
               }

               // At most one retry per session every 30 seconds, counted from its last attempt of
               // any kind.
               if(DateTime.UtcNow - session.LastAttemptUtc < _offlineRetryInterval)
               {
                  continue;
               }

               if(TryCreateRegistrationAttempt(session, session.Context, out var attempt))
               {
                  registrationAttempts.Add(attempt);
               }
            }
         }

         FlushPendingLogouts(pendingLogouts);

         if(registrationAttempts.Count > 0)
         {
            var outcomes = new List<(RegistrationAttempt attempt, RegistrationOutcome outcome)>(registrationAttempts.Count);
            foreach(var attempt in registrationAttempts)
            {
               outcomes.Add((attempt, ExecuteRegistrationAttempt(attempt)));
            }

            using(LockHelper.Enter(_sync))
            {
               foreach(var (attempt, outcome) in outcomes)
               {
                  var normalizedOutcome = NormalizeRegistrationOutcome(outcome);

                  if(TryApplyRegistrationOutcome(attempt, normalizedOutcome, pendingLogouts)
                     && _sessions.TryGetValue(attempt.Session.CompositeIdentifier, out var session))
                  {
                     _ = ApplyRegistrationResult(session, normalizedOutcome.Result, ref raiseChanged, false);
                  }
               }

               // Collected again so that sessions the server just denied are stopped as well.
               sessionsToStop = GetSessionsRequiringStopLocked();
            }

            FlushPendingLogouts(pendingLogouts);
         }

         if(raiseChanged)
         {
            RaiseChanged();
         }

         StopRequestedSessions(sessionsToStop);
      }

      internal void RunSyncTimerCallbackForTesting()
      {
         SyncTimerCallback(null);
      }

      /// <summary>
      /// Merges the server's usage lists with the local sessions. A remote entry whose device
      /// identifier matches a local session takes that session's state and is marked local. Local
      /// sessions not matched by any remote entry are appended. On any error the local snapshot is
      /// returned.
      /// </summary>
      private IReadOnlyList<LicenseUsageEntry> BuildUsageSnapshot(CancellationToken cancellationToken)
      {
         try
         {
            var remoteEntries = FetchRemoteEntries(out bool remoteIsOffline);
            // Only sets the offline flag. A successful fetch here never clears it.
            if(remoteIsOffline)
            {
               _isOffline = true;
            }

            cancellationToken.ThrowIfCancellationRequested();

            using(LockHelper.Enter(_sync))
            {
               RemoveInactiveSessionsThatShouldNoLongerBeVisibleLocked();

               var ordered = new List<LicenseUsageEntry>(remoteEntries.Count + _sessions.Count);

               var lookup = new Dictionary<string, LicenseUsageSession>(StringComparer.Ordinal);
               var (deviceOrder, _) = BuildHierarchyMaps();

               foreach(var session in _sessions.Values)
               {
                  if(string.IsNullOrEmpty(session.DeviceIdentifier))
                  {
                     continue;
                  }

                  // When two sessions share a device identifier, the first one wins the match.
                  if(!lookup.ContainsKey(session.DeviceIdentifier))
                  {
                     lookup.Add(session.DeviceIdentifier, session);
                  }
               }

               var consumed = new HashSet<string>(StringComparer.Ordinal);

               foreach(var remote in remoteEntries)
               {
                  if(!string.IsNullOrEmpty(remote.DeviceIdentifier) && lookup.TryGetValue(remote.DeviceIdentifier, out var localSession))
                  {
                     consumed.Add(remote.DeviceIdentifier);
                     var isOfflineState = localSession.State == SessionState.OfflineGranted;
                     var hasPrioritySlotState = localSession.State != SessionState.Denied;
                     var priorityIndex = GetDevicePriorityIndex(localSession.Device.Identifier, deviceOrder);

                     ordered.Add(new LicenseUsageEntry(
                        remote.LicenseKeyHash,
                        remote.DeviceIdentifier,
                        remote.ComputerName,
                        remote.ComputerIdHash,
                        remote.CameraName,
                        remote.RecordingConfigurationName,
                        remote.RecordingStartedAtUtc,
                        remote.LastSeenAtUtc,
                        true,
                        isOfflineState,
                        hasPrioritySlotState,
                        priorityIndex));
                  }
                  else
                  {
                     ordered.Add(remote);
                  }
               }

               foreach(var session in _sessions.Values)
               {
                  // Sessions with no device identifier are always appended because they can never
                  // match a remote entry.
                  if(string.IsNullOrEmpty(session.DeviceIdentifier) || !consumed.Contains(session.DeviceIdentifier))
                  {
                     var recordingStartUtc = session.RecordingStartedAtUtc ?? session.CreatedAtUtc;
                     var heartbeatUtc = session.LastServerHeartbeatUtc != DateTime.MinValue
                        ? session.LastServerHeartbeatUtc
                        : recordingStartUtc;
                     var licenseKeyHash = session.Context?.LicenseKeyHash ?? string.Empty;
                     var deviceIdentifier = session.DeviceIdentifier;
                     if(string.IsNullOrEmpty(deviceIdentifier))
                     {
                        if(session.Context != null)
                        {
                           deviceIdentifier = session.GetOrCreateDeviceIdentifier(session.Context);
                        }
                        else
                        {
                           deviceIdentifier = ChecksumHelper.GetCalculatedMD5(session.CompositeIdentifier + _userHash).ToLowerInvariant();
                        }
                     }
                     var isOfflineState = session.State == SessionState.OfflineGranted;
                     var hasPrioritySlotState = session.State != SessionState.Denied;
                     var priorityIndex = GetDevicePriorityIndex(session.Device.Identifier, deviceOrder);

                     ordered.Add(new LicenseUsageEntry(
                        licenseKeyHash,
                        deviceIdentifier,
                        _currentComputerName,
                        _computerIdHash,
                        session.CameraName,
                        string.Empty,
                        recordingStartUtc,
                        heartbeatUtc,
                        true,
                        isOfflineState,
                        hasPrioritySlotState,
                        priorityIndex));
                  }
               }

               return ordered;
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
            return GetLocalUsageSnapshot();
         }
      }

      /// <summary>
      /// Copies the contexts under the lock and queries each license with the lock released. If any
      /// license is offline the overall result counts as offline, but entries from the other
      /// licenses are still returned.
      /// </summary>
      private IReadOnlyList<LicenseUsageEntry> FetchRemoteEntries(out bool isOffline)
      {
         isOffline = false;

         List<LicenseContext> contexts;

         using(LockHelper.Enter(_sync))
         {
            if(!_hasLicense || _licenseContexts.Count == 0)
            {
               return Array.Empty<LicenseUsageEntry>();
            }

            contexts = _licenseContexts.ToList();
         }

         if(contexts.Count == 0)
         {
            return Array.Empty<LicenseUsageEntry>();
         }

         var aggregated = new List<LicenseUsageEntry>();

         foreach(var context in contexts)
         {
            var entries = FetchRemoteEntries(context, out bool contextOffline);
            if(contextOffline)
            {
               isOffline = true;
            }

            aggregated.AddRange(entries);
         }

         return aggregated;
      }

      /// <summary>
      /// Queries one license. An empty response or any failure counts as offline and returns no
      /// entries. A null JSON result becomes an empty list, and entries without a device identifier
      /// are dropped.
      /// </summary>
      private IReadOnlyList<LicenseUsageEntry> FetchRemoteEntries(LicenseContext context, out bool isOffline)
      {
         isOffline = false;

         try
         {
            var request = WebHelper.CreateWebRequest(WebConstants.GetLicenseUsageListURL(context.LicenseKeyHash));

            var response = WebHelper.GetResponse(request);
            if(string.IsNullOrEmpty(response))
            {
               isOffline = true;
               return Array.Empty<LicenseUsageEntry>();
            }

            var usageEntries = JsonConvert.DeserializeObject<List<LicenseUsageApiEntry>>(response) ?? new List<LicenseUsageApiEntry>();

            return usageEntries
               .Select(entry => ConvertApiEntry(entry, context))
               .Where(entry => entry != null)
               .ToList();
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
            isOffline = true;
            return Array.Empty<LicenseUsageEntry>();
         }
      }


      /// <summary>
      /// Remote entries are marked neither local nor offline and are shown as holding a slot, with
      /// rank int.MaxValue. A missing computer name falls back to this computer's name, a missing
      /// camera name becomes "-", and a missing hash falls back to the license that was queried.
      /// </summary>
      private LicenseUsageEntry ConvertApiEntry(LicenseUsageApiEntry apiEntry, LicenseContext context)
      {
         if(string.IsNullOrEmpty(apiEntry.DeviceIdentifier))
         {
            return null;
         }

         var recordingStartUtc = FromUnixTimestamp(apiEntry.RecordingStartedAtUtc);
         var lastSeenUtc = FromUnixTimestamp(apiEntry.CreateOrUpdateTimestamp);

         var computerName = string.IsNullOrWhiteSpace(apiEntry.ComputerName)
            ? _currentComputerName
            : apiEntry.ComputerName.Trim();

         var cameraName = string.IsNullOrWhiteSpace(apiEntry.CameraName)
            ? "-"
            : apiEntry.CameraName.Trim();

         return new LicenseUsageEntry(
            apiEntry.LicenseKeyHash ?? context.LicenseKeyHash,
            apiEntry.DeviceIdentifier,
            computerName,
            apiEntry.ComputerIdHash,
            cameraName,
            apiEntry.RecordingConfigurationName,
            recordingStartUtc,
            lastSeenUtc,
            false, false, true, int.MaxValue);
      }

      /// <summary>
      /// Null, zero or negative seconds map to the Unix epoch. For example, 60 maps to one minute
      /// past the epoch.
      /// </summary>
      private static DateTime FromUnixTimestamp(long? seconds)
      {
         if(seconds == null || seconds.Value <= 0)
         {
            return DateTime.UnixEpoch;
         }

         return DateTime.UnixEpoch.AddSeconds(seconds.Value);
      }

      private void UpdateSessionMetadata(LicenseUsageSession session, IDevice device)
      {
         session.CameraName = BuildCameraName(device);
      }

      /// <summary>
      /// With name sharing off, only the device identifier is sent. With sharing on, the order is
      /// Name, then CustomName, then the identifier. The result is trimmed, cut to 256 characters,
      /// and replaced by "Camera" when blank.
      /// </summary>
      private string BuildCameraName(IDevice device)
      {
         string rawName;
         if(!_iniConfiguration.LicenseShareDeviceNames)
         {
            rawName = device.Identifier.ToString();
         }
         else
         {
            rawName = device.Name ?? device.CustomName ?? device.Identifier.ToString();
         }

         return SanitizeText(rawName, 256, "Camera");
      }

      /// <summary>
      /// Blank input takes the fallback. The value is trimmed before it is cut, so a 300-character
      /// name padded with spaces keeps its first 256 non-leading characters.
      /// </summary>
      private static string SanitizeText(string value, int maxLength, string fallback)
      {
         var resolved = string.IsNullOrWhiteSpace(value) ? fallback : value;

         resolved = resolved.Trim();
         if(resolved.Length > maxLength)
         {
            resolved = resolved.Substring(0, maxLength);
         }

         return resolved;
      }

      private static string SanitizeComputerName(string value)
      {
         // A blank configured name falls back to the machine name.
         return SanitizeText(value, 256, Environment.MachineName);
      }

      private static string GetDeviceSessionKey(IDevice device)
      {
         // One session per device: every caller derives the session key from the device Identifier
         // alone.
         return device.Identifier.ToString();
      }

      private void RaiseChanged()
      {
         try
         {
            // Exceptions thrown by handlers are logged, so they cannot break the caller's flow.
            LicenseUsageChanged?.Invoke(this, EventArgs.Empty);
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <summary>
      /// Writes the total slots, the license count and each abbreviated key with its seat count at
      /// startup.
      /// </summary>
      private void LogStartupLicenseInfo()
      {
         try
         {
            using(LockHelper.Enter(_sync))
            {
               var totalSlots = _totalSlotLimit?.ToStringInvariant() ?? "null";
               var licensesCount = _licenseContexts.Count.ToStringInvariant();
               var keysSummary = _licenseContexts.Count == 0
                  ? "none"
                  : string.Join(", ", _licenseContexts.Select(context => $"{AbbreviateLicenseKey(context.LicenseKey)}({context.MaxSlots.ToStringInvariant()})"));

               Logging.Info($"License info (startup) - HasLicense={_hasLicense}, TotalSlots={totalSlots}, Licenses={licensesCount}, Keys={keysSummary}");
            }
         }
         catch(Exception ex)
         {
            Logging.Debug(ex);
            Logging.Error(ex);
         }
      }

      /// <summary>
      /// Keeps the first and last four characters. Example: "ABCDEFGHIJKL" becomes "ABCD...IJKL", a
      /// trimmed key of 8 characters or fewer is returned whole, and a blank key becomes "unknown".
      /// </summary>
      private static string AbbreviateLicenseKey(string licenseKey)
      {
         if(string.IsNullOrWhiteSpace(licenseKey))
         {
            return "unknown";
         }

         var trimmed = licenseKey.Trim();
         if(trimmed.Length <= 8)
         {
            return trimmed;
         }

         return trimmed.Substring(0, 4) + "..." + trimmed.Substring(trimmed.Length - 4);
      }
   }
}
