/*
 * Runs one local RTSP relay process per device, keyed by device identifier, and decides when to
 * start, restart, stop or bypass it. Every start goes through StartRestreamInternal: a throttle
 * check, a check-and-launch under _lockObject, an FFmpeg health probe for normal starts, and then
 * either failure bookkeeping or a success notification. A 10 second timer removes exited processes
 * and restarts the ones still wanted, either because the device uses restream or because a Web
 * VideoWall lease holds them. Recording failure reports can force a restart, and repeated start
 * failures against a reachable camera switch on the direct fallback that ShouldBypassRestream
 * reports. Where both locks are taken, _webVideoWallRestreamLeaseLock is acquired before
 * _lockObject.
 */
using System.Collections.Concurrent;
using Avalonia.Threading;

namespace EvvaZa.Core;

/// <summary>
/// Serves as the restream, health and lease API at once; all state lives in the dictionaries below
/// and is shared between caller threads and the monitoring timer thread.
/// </summary>
public class RestreamService : IRestreamService, IDisposable, IRestreamHealthService
{
	/// <summary>
	/// Number of attempts performed by <see cref="VerifyRestreamHealth "/> before declaring the restream healthy.
	/// </summary>
	private const int RestreamHealthCheckAttempts = 2;

	/// <summary>
	/// Fallback interval used when the user configured retry interval cannot be resolved.
	/// </summary>
	private static readonly TimeSpan DefaultRestreamRetryInterval = TimeSpan.FromSeconds(30);

	/// <summary>
	/// Delay between restream health checks.
	/// </summary>
	private static readonly TimeSpan RestreamHealthCheckDelay = TimeSpan.FromMilliseconds(750);

	/// <summary>
	/// Holds at most one instance per device identifier; writes happen under _lockObject, while
	/// IsRestreamActive and GetActiveRestreamCount read without it.
	/// </summary>
	private readonly ConcurrentDictionary<Guid, RestreamInstance> _restreamInstances = new();
	/// <summary>
	/// Created lazily by ReportRecordingFailure; entries are removed by StopRestream and all of
	/// them are cleared by StopAllRestreams.
	/// </summary>
	private readonly ConcurrentDictionary<Guid, DeviceRecordingFailureState> _deviceRecordingFailureStates = new();
	/// <summary>
	/// An entry exists only after a failed start; a successful start removes it, so a missing entry
	/// means no failures since the last success or stop.
	/// </summary>
	private readonly ConcurrentDictionary<Guid, RestreamStartFailureState> _restreamStartFailureStates = new();
	/// <summary>
	/// A plain Dictionary, so every access must hold _webVideoWallRestreamLeaseLock.
	/// </summary>
	private readonly Dictionary<Guid, WebVideoWallRestreamLease> _webVideoWallRestreamLeases = new();
	/// <summary>
	/// StopRestream, StopAllRestreams and AcquireWebVideoWallRestream (through
	/// StartRestreamInternal) take this lock first and _lockObject inside it; new nested locking
	/// has to keep that order.
	/// </summary>
	private readonly object _webVideoWallRestreamLeaseLock = new();
	private readonly object _lockObject = new();
	/// <summary>
	/// Fires MonitorRestreams every 10 seconds, starting 10 seconds after construction; Dispose
	/// disposes it.
	/// </summary>
	private Timer? _monitoringTimer;
	/// <summary>
	/// Set once by Dispose; starts, acquires and the monitor check it so they stop doing new work.
	/// </summary>
	private bool _isDisposed;

	/// <summary>
	/// Tracks consecutive failed starts; LastFailureUtc anchors both the start throttle and the
	/// expiry of direct fallback, and all fields are changed under LockObject.
	/// </summary>
	private sealed class RestreamStartFailureState
	{
		public int ConsecutiveFailures { get; set; }
		public DateTime LastFailureUtc { get; set; } = DateTime.MinValue;
		public bool IsDirectFallbackActive { get; set; }
		public object LockObject { get; } = new();
	}

	/// <summary>
	/// Counts consecutive recording failures per recording configuration; LastRestreamRestartUtc
	/// rate-limits restarts triggered by those failures.
	/// </summary>
	private sealed class DeviceRecordingFailureState
	{
		public ConcurrentDictionary<Guid, int> ConsecutiveFailureCountsByRecordingConfigurationId { get; } = new();
		public object LockObject { get; } = new();
		public DateTime LastRestreamRestartUtc { get; set; } = DateTime.MinValue;
	}

	/// <summary>
	/// ReferenceCount counts Web VideoWall holders; WasActiveBeforeAcquire is fixed on the first
	/// acquire and decides whether the last release stops the restream.
	/// </summary>
	private sealed class WebVideoWallRestreamLease
	{
		public int ReferenceCount { get; set; }
		public required bool WasActiveBeforeAcquire { get; init; }
	}

	public RestreamService()
	{
		Logging.Debug(GetType().Name + " constructor started");
		// The timer callback runs on a thread-pool thread, so MonitorRestreams can overlap with
		// caller threads.
		_monitoringTimer = new Timer(MonitorRestreams, null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
		Logging.Info("RestreamService initialized");
		Logging.Debug(GetType().Name + " constructor completed");
	}

	public bool IsRestreamActive(IDevice device)
	{
		if (device == null)
		{
			return false;
		}
		// An instance that is registered but has exited counts as inactive; HasExited is also true
		// for an instance without a process holder.
		return _restreamInstances.TryGetValue(device.Identifier, out var instance) && instance != null && !instance.HasExited;
	}

	public string GetRestreamUrl(IDevice device)
	{
		if (device == null || !device.UseRestream)
		{
			Logging.Debug(GetType().Name + ".GetRestreamUrl - Device null or restream disabled");
			return string.Empty;
		}
		var url = $"rtsp://127.0.0.1:{device.RestreamPort}/restream";
		Logging.Debug($"{GetType().Name}.GetRestreamUrl - Generated restream URL: {url} for device {device.Name}");
		return url;
	}

	public bool ShouldBypassRestream(IDevice device)
	{
		if (device == null)
		{
			return false;
		}
		// When fallback is not allowed, the flag is cleared so that re-enabling the setting later
		// does not revive an old fallback decision.
		var settings = GlobalShelf.TryGetFromShelf<IIniConfiguration>();
		if (settings == null || !settings.AllowDirectCameraFallbackWhenRestreamFails)
		{
			DisableDirectFallback(device.Identifier);
			return false;
		}
		// No failure state means no failed start since the last success or stop, so there is
		// nothing to bypass.
		if (!_restreamStartFailureStates.TryGetValue(device.Identifier, out var failureState))
		{
			return false;
		}
		using (LockHelper.Enter(failureState.LockObject))
		{
			if (!failureState.IsDirectFallbackActive)
			{
				return false;
			}
			// Keep trying the real restream path occasionally so the user can recover if the camera dropped offline again.
			var retryInterval = GetRestreamRetryInterval();
			// With a 30 second interval and a last failure 10 seconds ago, this returns true; at
			// 40 seconds the flag is cleared and the caller tries the restream again.
			// ConsecutiveFailures stays unchanged, so one more failure is enough to re-enable
			// fallback.
			if (DateTime.UtcNow - failureState.LastFailureUtc < retryInterval)
			{
				return true;
			}
			failureState.IsDirectFallbackActive = false;
			return false;
		}
	}

	/// <summary>
	/// A normal start requires UseRestream and must pass the health probe.
	/// </summary>
	public bool StartRestream(IDevice device)
	{
		return StartRestreamInternal(device, false);
	}

	/// <summary>
	/// Skips both the UseRestream requirement and the health probe; a running process is enough.
	/// </summary>
	public bool StartRestreamForWebVideoWall(IDevice device)
	{
		return StartRestreamInternal(device, true);
	}

	/// <summary>
	/// Reference-counts Web VideoWall use of a device's restream; a true result must be paired with
	/// one ReleaseWebVideoWallRestream call.
	/// </summary>
	public bool AcquireWebVideoWallRestream(IDevice device)
	{
		// Checked outside the lock for a cheap exit and again inside it, because Dispose may run
		// in between.
		if (device == null || _isDisposed)
		{
			return false;
		}
		lock (_webVideoWallRestreamLeaseLock)
		{
			if (_isDisposed)
			{
				return false;
			}
			// A later acquirer only bumps the count and does not check whether the process is
			// still alive; while a lease exists, the monitor restarts dead instances.
			if (_webVideoWallRestreamLeases.TryGetValue(device.Identifier, out var existingLease))
			{
				existingLease.ReferenceCount++;
				return true;
			}
			// WasActiveBeforeAcquire is captured before any start, so a restream this call starts
			// is later recognised as owned by the wall.
			var lease = new WebVideoWallRestreamLease
			{
				ReferenceCount = 1,
				WasActiveBeforeAcquire = IsRestreamActive(device)
			};
			// On a failed start or an exception the lease is removed again, so a false result
			// leaves no lease and the caller must not release.
			_webVideoWallRestreamLeases[device.Identifier] = lease;
			bool wallRestreamStarted;
			try
			{
				// Short-circuits: an already active restream is neither restarted nor probed.
				wallRestreamStarted = lease.WasActiveBeforeAcquire || StartRestreamForWebVideoWall(device);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				_webVideoWallRestreamLeases.Remove(device.Identifier);
				return false;
			}
			if (!wallRestreamStarted)
			{
				_webVideoWallRestreamLeases.Remove(device.Identifier);
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Decrements the lease; only the last release can stop the restream.
	/// </summary>
	public void ReleaseWebVideoWallRestream(IDevice device)
	{
		if (device == null)
		{
			return;
		}
		lock (_webVideoWallRestreamLeaseLock)
		{
			// A release without a lease, or extra releases after removal, do nothing.
			if (!_webVideoWallRestreamLeases.TryGetValue(device.Identifier, out var lease))
			{
				return;
			}
			lease.ReferenceCount--;
			if (lease.ReferenceCount > 0)
			{
				return;
			}
			_webVideoWallRestreamLeases.Remove(device.Identifier);
			// The lease is removed first, so StopRestream's lease check does not block it; this
			// lock is re-entrant on the same thread. The restream is stopped only when the wall
			// started it and the device does not use restream on its own.
			if (!lease.WasActiveBeforeAcquire && !device.UseRestream)
			{
				StopRestream(device);
			}
		}
	}

	/// <summary>
	/// Unlike GetRestreamUrl, this returns the URL even when UseRestream is off, because the wall
	/// may have started the process itself.
	/// </summary>
	public string GetRestreamUrlForWebVideoWall(IDevice device)
	{
		if (device == null)
		{
			return string.Empty;
		}
		// The Web VideoWall can use an already active per-device restream, but must not keep it running forever afterwards.
		return $"rtsp://127.0.0.1:{device.RestreamPort}/restream";
	}

	/// <summary>
	/// Flow: guards, throttle, check-and-launch under _lockObject, then outside the lock the health
	/// probe, failure recording or success notification.
	/// </summary>
	private bool StartRestreamInternal(IDevice device, bool allowWhenRestreamIsDisabled)
	{
		Logging.Debug(GetType().Name + ".StartRestream started - Device: " + device?.Name);
		if (_isDisposed || device == null || (!allowWhenRestreamIsDisabled && !device.UseRestream))
		{
			Logging.Debug(GetType().Name + ".StartRestream - Service disposed, device null, or restream disabled");
			return false;
		}
		// Runs before taking the lock; an active restream is never throttled, so the
		// already-running path below can still return true.
		if (ShouldThrottleRestreamStart(device))
		{
			Logging.Debug(GetType().Name + ".StartRestream - Restream start throttled for device " + device.Name);
			return false;
		}
		RestreamInstance? instance = null;
		var startFailed = false;

		// Serialises check-and-start so two callers cannot launch two processes for one device.
		// Start sleeps 1.5 seconds inside this lock, so starts for other devices wait too.
		using (LockHelper.Enter(_lockObject))
		{
			// Check if restream is already running
			if (_restreamInstances.TryGetValue(device.Identifier, out var existingInstance))
			{
				if (!existingInstance.HasExited)
				{
					Logging.Debug(GetType().Name + ".StartRestream - Restream already active for device " + device.Name);
					// An existing live instance counts as a successful start and clears any
					// recorded start failures.
					ClearRestreamStartFailures(device);
					return true;
				}

				// Remove dead instance
				_restreamInstances.TryRemove(device.Identifier, out _);
				existingInstance.Dispose();
				Logging.Debug(GetType().Name + ".StartRestream - Removed dead restream instance for device " + device.Name);
			}

			// Get the device's default stream or the first available stream
			var deviceStream = device.DefaultDeviceStream ?? device.DeviceStreams?.FirstOrDefault();
			if (deviceStream == null)
			{
				Logging.Error("No device stream available for restream on device " + device.Name);
				return false;
			}

			// Get the source URL with credentials
			var sourceUrl = device.GetDeviceStreamURLWithCredentials(deviceStream);
			if (string.IsNullOrEmpty(sourceUrl))
			{
				Logging.Error("Could not get source URL for restream on device " + device.Name);
				return false;
			}

			try
			{
				// Listen port and source URL are fixed for the life of the instance; a changed
				// RestreamPort needs a new instance.
				instance = new RestreamInstance(device, sourceUrl, device.RestreamPort);
				if (!instance.Start())
				{
					instance.Dispose();
					Logging.Error("Failed to start restream for device " + device.Name);
					startFailed = true;
				}
				else
				{
					// The instance is registered only after Start reports a running process, so a
					// failed instance never appears in _restreamInstances.
					_restreamInstances[device.Identifier] = instance;
				}
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Error($"Exception starting restream for device {device.Name}: {ex}");
				Logging.Error(ex);
				startFailed = true;
			}
		}

		// The failure is recorded outside _lockObject because RecordRestreamStartFailure may run a
		// slow direct camera probe.
		if (startFailed)
		{
			RecordRestreamStartFailure(device);
			return false;
		}

		// Only normal starts are probed; a failed probe removes and disposes the freshly
		// registered instance and counts as a start failure.
		if (!allowWhenRestreamIsDisabled && !VerifyRestreamHealth(device))
		{
			Logging.Warning("Restream health check failed for device " + device.Name + ", stopping restream");
			CleanupFailedRestreamStart(device.Identifier, instance);
			RecordRestreamStartFailure(device);
			return false;
		}

		// Success removes the failure state, which also turns off direct fallback, then refreshes
		// the UI; a failing event log write does not change the result.
		ClearRestreamStartFailures(device);
		Logging.Info($"Restream started for device {device.Name} on port {device.RestreamPort}");
		NotifyRestreamActiveChanged(device);
		try
		{
			GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RestreamStartedEventLogEntry(DateTime.Now, new[] { device.Name ?? string.Empty, device.RestreamPort.ToStringInvariant() }, new[] { device.Identifier }));
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"Failed to write restream started event for device {device.Name}: {ex}");
		}
		return true;
	}

	/// <summary>
	/// Stops any instance without checking Web VideoWall leases, then goes through StartRestream,
	/// which can return false when the start is throttled by earlier failures.
	/// </summary>
	public bool RestartRestream(IDevice device)
	{
		if (device == null)
		{
			return false;
		}
		// With restream disabled, this delegates to StopRestream, which respects leases.
		if (!device.UseRestream)
		{
			StopRestream(device);
			return false;
		}
		Logging.Info("Restarting restream for device " + device.Name);
		// Clearing the counters here means recording failures count again from zero against the
		// new process.
		if (_deviceRecordingFailureStates.TryGetValue(device.Identifier, out var failureState))
		{
			using (LockHelper.Enter(failureState.LockObject))
			{
				failureState.ConsecutiveFailureCountsByRecordingConfigurationId.Clear();
			}
		}
		using (LockHelper.Enter(_lockObject))
		{
			if (_restreamInstances.TryRemove(device.Identifier, out var instance))
			{
				try
				{
					instance.Stop();
				}
				catch (Exception ex)
				{
					Logging.Debug(ex);
					Logging.Warning($"Failed to stop restream instance for device {device.Name}: {ex}");
				}
				try
				{
					instance.Dispose();
				}
				catch (Exception ex)
				{
					Logging.Debug(ex);
					Logging.Warning($"Failed to dispose restream instance for device {device.Name}: {ex}");
				}
			}
		}
		// Notifies between stop and start so bound UI sees the inactive state even if the restart
		// fails.
		NotifyRestreamActiveChanged(device);
		return StartRestream(device);
	}

	/// <summary>
	/// Stops and disposes the device's instance unless a Web VideoWall lease holds it, then drops
	/// its failure state.
	/// </summary>
	public void StopRestream(IDevice device)
	{
		Logging.Debug(GetType().Name + ".StopRestream started - Device: " + device?.Name);
		if (device == null)
		{
			return;
		}
		// With a lease present, the method returns from inside the lock, so the failure states
		// below are kept as well.
		lock (_webVideoWallRestreamLeaseLock)
		{
			if (_webVideoWallRestreamLeases.ContainsKey(device.Identifier))
			{
				Logging.Debug(GetType().Name + ".StopRestream - Keeping restream active because the Web VideoWall holds a lease for device " + device.Name);
				return;
			}
			// Nested in the lease lock, following the service's lock order.
			using (LockHelper.Enter(_lockObject))
			{
				if (_restreamInstances.TryRemove(device.Identifier, out var instance))
				{
					try
					{
						instance.Stop();
					}
					catch (Exception ex)
					{
						Logging.Debug(ex);
						Logging.Warning($"Failed to stop restream instance for device {device.Name}: {ex}");
					}
					try
					{
						instance.Dispose();
					}
					catch (Exception ex)
					{
						Logging.Debug(ex);
						Logging.Warning($"Failed to dispose restream instance for device {device.Name}: {ex}");
					}
					Logging.Info("Restream stopped for device " + device.Name);
					NotifyRestreamActiveChanged(device);
					try
					{
						GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RestreamStoppedEventLogEntry(DateTime.Now, new[] { device.Name ?? string.Empty }, new[] { device.Identifier }));
					}
					catch (Exception ex)
					{
						Logging.Debug(ex);
						Logging.Warning($"Failed to write restream stopped event for device {device.Name}: {ex}");
					}
				}
			}
		}
		// Runs even when no instance was registered, so a stop always resets throttling, fallback
		// and recording counters.
		_deviceRecordingFailureStates.TryRemove(device.Identifier, out _);
		_restreamStartFailureStates.TryRemove(device.Identifier, out _);
	}

	/// <summary>
	/// Ignores leases: every instance is stopped and every lease and counter is cleared, with no
	/// per-device UI notification or event log entry.
	/// </summary>
	public void StopAllRestreams()
	{
		Logging.Debug(GetType().Name + ".StopAllRestreams started");
		lock (_webVideoWallRestreamLeaseLock)
		{
			using (LockHelper.Enter(_lockObject))
			{
				foreach (var kvp in _restreamInstances)
				{
					try
					{
						kvp.Value.Stop();
						kvp.Value.Dispose();
						Logging.Debug($"{GetType().Name}.StopAllRestreams - Stopped restream for device ID {kvp.Key}");
					}
					catch (Exception ex)
					{
						Logging.Debug(ex);
						Logging.Error($"Error stopping restream for device ID {kvp.Key}: {ex}");
					}
				}
				// Cleared after the loop, so an instance whose Stop or Dispose threw is still
				// dropped from the registry.
				_restreamInstances.Clear();
				_deviceRecordingFailureStates.Clear();
				_restreamStartFailureStates.Clear();
				_webVideoWallRestreamLeases.Clear();
				Logging.Info("All restreams stopped");
			}
		}
	}

	/// <summary>
	/// Counts without a lock, so the result is a snapshot that may already be stale when returned.
	/// </summary>
	public int GetActiveRestreamCount()
	{
		return _restreamInstances.Count(kvp => !kvp.Value.HasExited);
	}

	/// <summary>
	/// True from a failed start until the next successful start or stop removes the state.
	/// </summary>
	public bool HasRestreamStartFailure(IDevice device)
	{
		if (device == null)
		{
			return false;
		}
		if (!_restreamStartFailureStates.TryGetValue(device.Identifier, out var state))
		{
			return false;
		}
		using (LockHelper.Enter(state.LockObject))
		{
			return state.ConsecutiveFailures > 0;
		}
	}

	/// <summary>
	/// Restarts the restream once every active recording configuration of the device has failed at
	/// least the configured number of times in a row.
	/// </summary>
	public void ReportRecordingFailure(IDevice device, IRecordingConfiguration recordingConfiguration)
	{
		if (device == null || recordingConfiguration == null)
		{
			return;
		}
		if (!device.UseRestream)
		{
			return;
		}
		// Used when configuration lookup throws; Math.Max keeps the threshold at 1 or more.
		int maxFailuresAllowed = 3;
		try
		{
			maxFailuresAllowed = Math.Max(1, GlobalShelf.GetFromShelf<IIniConfiguration>().MaxConsecutiveRecordingFailures);
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
		}
		var state = _deviceRecordingFailureStates.GetOrAdd(device.Identifier, _ => new DeviceRecordingFailureState());
		// Incremented before the lock; the ConcurrentDictionary update is atomic on its own.
		state.ConsecutiveFailureCountsByRecordingConfigurationId.AddOrUpdate(recordingConfiguration.Identifier, 1, (_, v) => v + 1);
		bool shouldRestartRestream = false;
		using (LockHelper.Enter(state.LockObject))
		{
			var activeRecordingConfigurationIds = GetActiveRecordingConfigurationIdentifiersForDevice(device, state);
			// With nothing currently scheduled to record, no restart happens, and the counts stay
			// until the next success or restart.
			if (activeRecordingConfigurationIds.Count == 0)
			{
				return;
			}
			// With a threshold of 3, A at 3 and B at 2 means no restart; B's next failure triggers
			// it. An active configuration without a count entry blocks the restart.
			if (!activeRecordingConfigurationIds.All(id =>
				state.ConsecutiveFailureCountsByRecordingConfigurationId.TryGetValue(id, out var count)
				&& count >= maxFailuresAllowed))
			{
				return;
			}
			var now = DateTime.UtcNow;
			// Restarts caused by recording failures are spaced by at least the retry interval;
			// counts keep growing meanwhile.
			if (now - state.LastRestreamRestartUtc < GetRestreamRetryInterval())
			{
				return;
			}
			state.LastRestreamRestartUtc = now;
			// Counts are reset inside the lock, so concurrent reports cannot trigger a second
			// restart for the same round.
			state.ConsecutiveFailureCountsByRecordingConfigurationId.Clear();
			shouldRestartRestream = true;
		}
		if (!shouldRestartRestream)
		{
			return;
		}
		Logging.Warning($"Restarting restream for device {device.Name} because all active recording configurations reached {maxFailuresAllowed} consecutive failures.");
		try
		{
			// Runs outside the state lock because RestartRestream takes _lockObject and may sleep
			// while starting.
			var restarted = RestartRestream(device);
			if (GlobalShelf.TryGetFromShelf<IEventLogService>() is { } eventLog)
			{
				IEventLogEntry entry;
				if (!restarted)
				{
					entry = new RestreamRestartFailedEventLogEntry(DateTime.Now, new[] { device.Name ?? string.Empty }, new[] { device.Identifier });
				}
				else
				{
					entry = new RestreamRestartedDueToRecordingFailuresEventLogEntry(DateTime.Now, new[] { device.Name ?? string.Empty, maxFailuresAllowed.ToStringInvariant() }, new[] { device.Identifier });
				}
				eventLog.AddLogEntry(entry);
			}
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Error($"Failed to restart restream for device {device.Name}: {ex}");
			GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RestreamRestartFailedEventLogEntry(DateTime.Now, new[] { device.Name ?? string.Empty }, new[] { device.Identifier }));
		}
	}

	/// <summary>
	/// Resets only this configuration to zero, which blocks the all-configurations restart
	/// condition until it fails often enough again.
	/// </summary>
	public void ReportRecordingSuccess(IDevice device, IRecordingConfiguration recordingConfiguration)
	{
		if (device == null || recordingConfiguration == null)
		{
			return;
		}
		if (!device.UseRestream)
		{
			return;
		}
		if (!_deviceRecordingFailureStates.TryGetValue(device.Identifier, out var state))
		{
			return;
		}
		// No lock needed: single dictionary operation, consistent with ReportRecordingFailure atomicity.
		state.ConsecutiveFailureCountsByRecordingConfigurationId.AddOrUpdate(recordingConfiguration.Identifier, 0, (_, __) => 0);
	}

	/// <summary>
	/// Enumerates the ids of RecordingConfigurations on <paramref name="device"/> that are active right now
	/// (<see cref="IRecordingConfiguration.IsEnabled"/> && <see cref="IRecordingConfiguration.ShouldCurrentlyRecord"/>).
	/// Returns an empty collection if the schedule is not recording at this exact moment, even when some
	/// rcs are enabled — e.g. a schedule that only covers one day.
	/// </summary>
	private static IReadOnlyCollection<Guid> GetActiveRecordingConfigurationIdentifiersForDevice(IDevice device, DeviceRecordingFailureState state)
	{
		// When the application configuration cannot be read, the configurations that already have
		// counts stand in as the active set.
		try
		{
			var configuration = GlobalShelf.TryGetFromShelf<IAppRuntime>()?.Configuration;
			var pairs = configuration?.GetAllDevicesAndRecordingConfigurationsPairsRecursively();
			if (pairs == null)
			{
				return state.ConsecutiveFailureCountsByRecordingConfigurationId.Keys.ToList();
			}
			// A device appearing in several pairs yields each configuration id once because of
			// Distinct.
			return pairs
				.Where(pair => pair.device.Identifier == device.Identifier)
				.Select(pair => pair.recordingConfiguration)
				.Where(rc => rc.IsEnabled && rc.ShouldCurrentlyRecord)
				.Select(rc => rc.Identifier)
				.Distinct()
				.ToList();
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			return state.ConsecutiveFailureCountsByRecordingConfigurationId.Keys.ToList();
		}
	}


	/// <summary>
	/// Timer callback: collects exited instances under the lock, then restarts outside it.
	/// </summary>
	private void MonitorRestreams(object? state)
	{
		if (_isDisposed)
		{
			return;
		}
		var deadDevices = new List<IDevice>();
		using (LockHelper.Enter(_lockObject))
		{
			// ToList fixes the set of exited instances before any removal.
			var snapshot = _restreamInstances.Where(kvp => kvp.Value.HasExited).ToList();
			foreach (var kvp in snapshot)
			{
				Logging.Debug($"{GetType().Name}.MonitorRestreams - Removing dead restream instance for device ID {kvp.Key}");
				if (_restreamInstances.TryRemove(kvp.Key, out var instance))
				{
					try
					{
						instance.Dispose();
					}
					catch (Exception ex)
					{
						Logging.Debug(ex);
						Logging.Warning($"{GetType().Name}.MonitorRestreams - Failed to dispose dead restream instance for device ID {kvp.Key}: {ex}");
					}
					// A device no longer found in the configuration has its instance disposed but
					// gets no restart and no notification.
					var device = GlobalShelf.TryGetFromShelf<IAppRuntime>()?.Configuration.GetAllDevicesRecursively().FirstOrDefault(d => d.Identifier == kvp.Key);
					if (device != null)
					{
						deadDevices.Add(device);
					}
				}
			}
		}
		// Restarts run outside _lockObject because StartRestreamInternal takes it itself and
		// sleeps during launch.
		foreach (var device in deadDevices)
		{
			if (_isDisposed)
			{
				return;
			}
			var restreamLeaseActive = HasWebVideoWallRestreamLease(device.Identifier);
			if (!device.UseRestream && !restreamLeaseActive)
			{
				// Neither a lease nor UseRestream wants the restream, so the UI is only told it
				// went inactive.
				NotifyRestreamActiveChanged(device);
				continue;
			}
			Logging.Info("Attempting to restart dead restream for device " + device.Name);
			NotifyRestreamActiveChanged(device);
			try
			{
				// A lease restarts through the wall path without a health probe; otherwise the
				// normal start applies and may be throttled.
				if (restreamLeaseActive)
				{
					StartRestreamForWebVideoWall(device);
				}
				else
				{
					StartRestream(device);
				}
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Warning($"{GetType().Name}.MonitorRestreams - Failed to restart restream for device {device.Name}: {ex}");
			}
		}
	}

	private bool HasWebVideoWallRestreamLease(Guid deviceIdentifier)
	{
		lock (_webVideoWallRestreamLeaseLock)
		{
			return _webVideoWallRestreamLeases.ContainsKey(deviceIdentifier);
		}
	}

	/// <summary>
	/// Disposes the service once; later calls return at the flag check.
	/// </summary>
	public void Dispose()
	{
		if (_isDisposed)
		{
			return;
		}
		// Set first so concurrent starts, acquires and monitor passes bail out; a timer callback
		// already running may still finish.
		_isDisposed = true;
		Logging.Debug(GetType().Name + ".Dispose started");
		_monitoringTimer?.Dispose();
		StopAllRestreams();
		lock (_webVideoWallRestreamLeaseLock)
		{
			_webVideoWallRestreamLeases.Clear();
		}
		Logging.Debug(GetType().Name + ".Dispose completed");
	}

	/// <summary>
	/// Resolves the user-configured retry interval between consecutive restream start attempts while direct camera fallback is disabled.
	/// </summary>
	/// <returns>The configured restream retry interval, or the built-in fallback interval if configuration cannot be resolved.</returns>
	private TimeSpan GetRestreamRetryInterval()
	{
		try
		{
			// A missing configuration falls back to 30 seconds; values below 1 are raised to 1, so
			// 0 gives 1 second. An exception also yields 30 seconds.
			var configuredSeconds = GlobalShelf.TryGetFromShelf<IIniConfiguration>()?.TimeBetweenReconnectionAttemptsInSeconds
				?? (int)DefaultRestreamRetryInterval.TotalSeconds;
			return TimeSpan.FromSeconds(Math.Max(1, configuredSeconds));
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			return DefaultRestreamRetryInterval;
		}
	}

	/// <summary>
	/// Determines whether a restream start should be skipped because a recent restream start attempt failed.
	/// </summary>
	/// <param name="device">Device whose restream start should be evaluated.</param>
	/// <returns><c>true</c> when another start attempt is still throttled; otherwise <c>false</c>.</returns>
	private bool ShouldThrottleRestreamStart(IDevice device)
	{
		// Blocks starts for one retry interval after each failure; the failure count itself does
		// not lengthen the wait.
		if (device == null)
		{
			return false;
		}
		if (IsRestreamActive(device))
		{
			return false;
		}
		if (!_restreamStartFailureStates.TryGetValue(device.Identifier, out var state))
		{
			return false;
		}
		using (LockHelper.Enter(state.LockObject))
		{
			if (state.ConsecutiveFailures <= 0)
			{
				return false;
			}
			var retryInterval = GetRestreamRetryInterval();
			var elapsedSinceFailure = DateTime.UtcNow - state.LastFailureUtc;
			// With a 30 second interval, a failure 12 seconds ago throttles and one 31 seconds ago
			// allows a new attempt.
			var throttled = elapsedSinceFailure < retryInterval;
			Logging.Debug($"{GetType().Name}.ShouldThrottleRestreamStart - Device: {device.Name}, Failures: {state.ConsecutiveFailures.ToStringInvariant()}, LastFailureUtc: {state.LastFailureUtc.ToStringInvariant("O")}, RetryIntervalSeconds: {retryInterval.TotalSeconds.ToStringInvariant()}, TimeSinceFailureSeconds: {elapsedSinceFailure.TotalSeconds.ToStringInvariant()}, DirectFallbackActive: {state.IsDirectFallbackActive}, Throttled: {throttled}");
			return throttled;
		}
	}

	/// <summary>
	/// Records a failed restream start and evaluates whether direct camera fallback should be enabled.
	/// </summary>
	/// <param name="device">Device whose restream start failed.</param>
	private void RecordRestreamStartFailure(IDevice device)
	{
		if (device == null)
		{
			return;
		}
		// The count is copied inside the lock, so the fallback check uses the value from this
		// increment.
		var state = _restreamStartFailureStates.GetOrAdd(device.Identifier, _ => new RestreamStartFailureState());
		int failureCount;
		using (LockHelper.Enter(state.LockObject))
		{
			state.ConsecutiveFailures++;
			state.LastFailureUtc = DateTime.UtcNow;
			failureCount = state.ConsecutiveFailures;
		}
		Logging.Warning($"{GetType().Name}.RecordRestreamStartFailure - Device: {device.Name}, FailureCount: {failureCount.ToStringInvariant()}, LastFailureUtc: {state.LastFailureUtc.ToStringInvariant("O")}");
		TryEnableDirectFallback(device, state, failureCount);
	}

	/// <summary>
	/// Clears recorded restream start failures after a successful start.
	/// </summary>
	/// <param name="device">Device whose restream state should be reset.</param>
	private void ClearRestreamStartFailures(IDevice device)
	{
		if (device == null)
		{
			return;
		}
		// Removes the whole entry, which also ends direct fallback and throttling for the device.
		_restreamStartFailureStates.TryRemove(device.Identifier, out _);
	}

	/// <summary>
	/// Disables direct camera fallback for a device.
	/// </summary>
	/// <param name="deviceIdentifier">Identifier of the device whose fallback state should be reset.</param>
	private void DisableDirectFallback(Guid deviceIdentifier)
	{
		// Only the flag is cleared; failure count and time stay, so throttling is unaffected.
		if (!_restreamStartFailureStates.TryGetValue(deviceIdentifier, out var state))
		{
			return;
		}
		using (LockHelper.Enter(state.LockObject))
		{
			state.IsDirectFallbackActive = false;
		}
	}

	/// <summary>
	/// Enables direct camera fallback when enough consecutive restream failures are observed and ffprobe still reaches the camera.
	/// </summary>
	/// <param name="device">Device to evaluate.</param>
	/// <param name="state">Failure state associated with the device.</param>
	/// <param name="failureCount">Current consecutive failure count.</param>
	private void TryEnableDirectFallback(IDevice device, RestreamStartFailureState state, int failureCount)
	{
		var settings = GlobalShelf.TryGetFromShelf<IIniConfiguration>();
		if (settings == null || !settings.AllowDirectCameraFallbackWhenRestreamFails)
		{
			return;
		}
		// Reuses MaxConsecutiveRecordingFailures as the threshold; with 3, failures 1 and 2 return
		// here and the third runs the camera probe.
		var maxFailures = Math.Max(1, settings.MaxConsecutiveRecordingFailures);
		if (failureCount < maxFailures)
		{
			return;
		}
		// Quick check so an already active fallback skips the probe.
		using (LockHelper.Enter(state.LockObject))
		{
			if (state.IsDirectFallbackActive)
			{
				return;
			}
		}
		// Without a backend service, reachability cannot be tested and fallback stays off.
		var backendService = GlobalShelf.TryGetFromShelf<IVideoBackendService>();
		if (backendService == null)
		{
			Logging.Warning($"{GetType().Name}.TryEnableDirectFallback - VideoBackendService not available, cannot verify camera reachability for device {device.Name}");
			return;
		}
		bool cameraReachable;
		try
		{
			// The probe goes to the camera directly, past the restream. If it fails or throws, fallback stays off.
			cameraReachable = backendService.TestConnectionWithFFmpeg(device, forceDirectConnectionWithoutRestream: true);
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"{GetType().Name}.TryEnableDirectFallback - Direct camera test failed for device {device.Name}: {ex}");
			return;
		}
		if (!cameraReachable)
		{
			return;
		}
		// The lock is released during the slow probe, so the flag is checked again before it is
		// set.
		using (LockHelper.Enter(state.LockObject))
		{
			if (state.IsDirectFallbackActive)
			{
				return;
			}
			state.IsDirectFallbackActive = true;
		}
		Logging.Warning($"Restream failed {failureCount} times for device {device.Name} while camera is reachable. Direct camera fallback enabled.");
	}

	/// <summary>
	/// Refreshes restream-related UI bindings for a device.
	/// </summary>
	/// <param name="device">Device whose restream state changed.</param>
	private static void NotifyRestreamActiveChanged(IDevice device)
	{
		// Raises the property change directly on the UI thread, otherwise posts it at background
		// priority; if the dispatcher path throws, it raises the change directly.
		try
		{
			if (DispatcherHelper.CheckAccess())
			{
				device.OnPropertyChanged(nameof(device.IsRestreamActive));
			}
			else
			{
				DispatcherHelper.TryPost(
					() => device.OnPropertyChanged(nameof(device.IsRestreamActive)),
					DispatcherPriority.Background);
			}
		}
		catch (Exception ex)
		{
			try
			{
				device.OnPropertyChanged(nameof(device.IsRestreamActive));
			}
			catch (Exception innerEx)
			{
				Logging.Debug(innerEx);
			}
			Logging.Warning($"NotifyRestreamActiveChanged failed: {ex}");
		}
	}

	/// <summary>
	/// Verifies whether the local restream endpoint can currently serve the camera feed.
	/// </summary>
	/// <param name="device">Device whose local restream should be probed.</param>
	/// <returns><c>true</c> when the local restream answers FFmpeg probing; otherwise <c>false</c>.</returns>
	private bool VerifyRestreamHealth(IDevice device)
	{
		// Clears fallback first so a newly started restream is not bypassed; a missing backend
		// counts as healthy. Two probes with 750 ms between them, and an exception counts as
		// unhealthy.
		try
		{
			DisableDirectFallback(device.Identifier);
			var backendService = GlobalShelf.TryGetFromShelf<IVideoBackendService>();
			if (backendService == null)
			{
				Logging.Warning($"{GetType().Name}.VerifyRestreamHealth - VideoBackendService not available, skipping restream health check for device {device.Name}");
				return true;
			}
			for (var attempt = 1; attempt <= RestreamHealthCheckAttempts; attempt++)
			{
				var healthy = backendService.TestConnectionWithFFmpeg(device, forceDirectConnectionWithoutRestream: false);
				Logging.Debug($"{GetType().Name}.VerifyRestreamHealth - Attempt {attempt}/{RestreamHealthCheckAttempts} for device {device.Name}: {healthy}");
				if (healthy)
				{
					return true;
				}
				// Allow the go2rtc process a beat to finish - no-op if it already does not answer.
				if (attempt < RestreamHealthCheckAttempts)
				{
					Thread.Sleep(RestreamHealthCheckDelay);
				}
			}
			return false;
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"{GetType().Name}.VerifyRestreamHealth - Exception while testing restream for device {device.Name}: {ex}");
			return false;
		}
	}

	/// <summary>
	/// Cleans up a restream instance after a failed start or failed health check.
	/// </summary>
	/// <param name="deviceIdentifier">Identifier of the failed restream device.</param>
	/// <param name="instance">Failed restream instance to clean up.</param>
	private void CleanupFailedRestreamStart(Guid deviceIdentifier, RestreamInstance? instance)
	{
		// Prefers the instance registered for the device; the passed instance is disposed only
		// when nothing is registered.
		RestreamInstance? instanceToDispose = null;
		using (LockHelper.Enter(_lockObject))
		{
			if (_restreamInstances.TryRemove(deviceIdentifier, out var registeredInstance))
			{
				instanceToDispose = registeredInstance;
			}
		}
		instanceToDispose = instanceToDispose ?? instance;
		if (instanceToDispose == null)
		{
			return;
		}
		try
		{
			instanceToDispose.Dispose();
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"{GetType().Name}.CleanupFailedRestreamStart - Failed to dispose restream instance: {ex}");
		}
	}

	/// <summary>
	/// Internal class to manage a single restream instance.
	/// </summary>
	private class RestreamInstance : IDisposable
	{
		/// <summary>
		/// Owns one relay process; RestreamService registers, stops and disposes it under
		/// _lockObject.
		/// </summary>
		private readonly IDevice _device;
		private readonly string _sourceUrl;
		private readonly int _port;
		private IProcessHolder? _processHolder;
		private bool _stopRequested;

		/// <summary>
		/// True before Start, after Dispose, and once the process ends.
		/// </summary>
		public bool HasExited => _processHolder?.HasExited ?? true;

		public RestreamInstance(IDevice device, string sourceUrl, int port)
		{
			_device = device;
			_sourceUrl = sourceUrl;
			_port = port;
		}

		public bool Start()
		{
			try
			{
				var platformHelper = GlobalShelf.GetFromShelf<IPlatformHelper>();
				// Single quotes are doubled for the single-quoted config value and double quotes
				// are backslash-escaped for the quoted argument; for example, a'b becomes a''b.
				var escapedSourceUrl = (_sourceUrl ?? string.Empty).Replace("'", "''").Replace("\"", "\\\"");
				// Build inline config JSON for go2rtc (avoids fragile YAML files)
				// Using -config with inline JSON works reliably with double quotes on all platforms
				var inlineConfig = $"{{" +
					$"api: {{listen: ''}}, " +   // Required by some go2rtc builds
					$"webrtc: {{listen: ''}}, " + // WebRTC not needed
					$"rtsp: {{listen: '127.0.0.1:{_port}'}}, " +
					$"streams: {{restream: ['{escapedSourceUrl}']}}" +
					$"}}";
				var arguments = "-config \"" + inlineConfig + "\"";
				Logging.Debug($"RestreamInstance.Start - Starting go2rtc with inline config for device {_device.Name} on port {_port}");
				// A null holder means no process was launched, and Start returns false.
				_processHolder = platformHelper.ExecuteGo2rtcCommandAsync(arguments);
				if (_processHolder != null)
				{
					// Wait a moment for process to start or crash
					Thread.Sleep(1500);
					if (!_processHolder.HasExited)
					{
						Logging.Debug($"RestreamInstance.Start - go2rtc process started successfully for device {_device.Name}");
						return true;
					}
					var exitCode = GetProcessExitCode(_processHolder);
					Logging.Error($"RestreamInstance.Start - go2rtc process exited immediately for device {_device.Name}, ExitCode: {exitCode}");
					return false;
				}
				return false;
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Error($"RestreamInstance.Start - Exception: {ex}");
				Logging.Error(ex);
				return false;
			}
		}

		/// <summary>
		/// Idempotent: Kill is tried at most once per instance, so the Stop that Dispose calls
		/// after an explicit Stop does nothing.
		/// </summary>
		public void Stop()
		{
			if (_stopRequested)
			{
				return;
			}
			_stopRequested = true;
			try
			{
				_processHolder?.Kill();
				Logging.Debug($"RestreamInstance.Stop - Process terminated for device {_device.Name}");
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Error($"RestreamInstance.Stop - Error terminating process: {ex}");
			}
		}

		/// <summary>
		/// Setting the holder to null makes HasExited true from then on.
		/// </summary>
		public void Dispose()
		{
			Stop();
			_processHolder?.Dispose();
			_processHolder = null;
		}

		/// <summary>
		/// Returns the exit code as text, "running" when the process is missing or still alive, or
		/// the exception type if reading it throws.
		/// </summary>
		private static string GetProcessExitCode(IProcessHolder processHolder)
		{
			try
			{
				if (processHolder.Process != null && processHolder.Process.HasExited)
				{
					return processHolder.Process.ExitCode.ToStringInvariant();
				}
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				return "unavailable (" + ex.GetType().Name + ")";
			}
			return "running";
		}
	}
}
