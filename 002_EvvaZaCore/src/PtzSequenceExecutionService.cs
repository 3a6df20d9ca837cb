/*
 * Runs configured PTZ action sequences on cameras and keeps a short per-device history of those
 * runs for status snapshots. After StartOperations, a timer rescans the configuration every
 * second. It keeps one DeviceSequenceRunner per device that has enabled sequences with actions,
 * and it acquires, checks and releases a license slot around each runner. Each runner loops on a
 * background task: it checks reachability, turns loop-triggered sequences into workflows that run
 * back to back, and hands other triggers to a scheduler. Runners report starts and completions
 * through MarkSequenceExecutionStarted/Completed into DeviceExecutionRuntimeState, which
 * CreateExecutionSnapshot reads. StopOperations stops the runners, moves home-preset devices home
 * and clears the history.
 */
using System.Collections.Concurrent;
using System.Diagnostics;

namespace EvvaZa.Core;

/// <summary>
/// Dispose forwards to StopOperations once. Callers must call StartOperations before any runner
/// exists, because runners are only created from timer ticks.
/// </summary>
public class PtzSequenceExecutionService : IPtzSequenceExecutionService, IDisposable
{
	/// <summary>
	/// Entry for a sequence run that has started but not yet completed. ExecutionIdentifier is
	/// created in MarkStarted and copied into the completed record, so a snapshot entry keeps its
	/// identity when it moves from running to finished.
	/// </summary>
	private sealed record ActiveSequenceExecution(
		Guid ExecutionIdentifier,
		Guid SequenceIdentifier,
		string SequenceName,
		DateTimeOffset StartedAtUtc);

	/// <summary>
	/// Finished run kept in the device history. Succeeded is whatever the caller passed to
	/// MarkCompleted.
	/// </summary>
	private sealed record CompletedSequenceExecution(
		Guid ExecutionIdentifier,
		Guid SequenceIdentifier,
		string SequenceName,
		DateTimeOffset StartedAtUtc,
		DateTimeOffset CompletedAtUtc,
		bool Succeeded);

	/// <summary>
	/// Execution history for one device. Runner loop threads write to it and snapshot callers read
	/// it, so every member that touches the collections or the name takes _stateLock.
	/// </summary>
	private sealed class DeviceExecutionRuntimeState
	{
		/// <summary>
		/// Limit on completed entries. Newest entries are inserted at index 0, so trimming past
		/// this count drops the oldest ones from the end.
		/// </summary>
		private const int MaxHistoryEntries = 100;
		private readonly object _stateLock = new();
		/// <summary>
		/// Keyed by sequence id, so there is at most one running entry per sequence. A second
		/// MarkStarted before completion overwrites the first entry, and the new entry gets a new
		/// ExecutionIdentifier.
		/// </summary>
		private readonly Dictionary<Guid, ActiveSequenceExecution> _activeExecutionsBySequence = [];
		private readonly List<CompletedSequenceExecution> _completedExecutions = [];
		/// <summary>
		/// Mutable because the service refreshes the name from configuration on every tick and
		/// whenever an execution is recorded.
		/// </summary>
		private string _deviceName;

		public DeviceExecutionRuntimeState(Guid deviceIdentifier, string deviceName)
		{
			DeviceIdentifier = deviceIdentifier;
			_deviceName = deviceName;
		}

		public Guid DeviceIdentifier { get; }

		public string DeviceName
		{
			get
			{
				lock (_stateLock)
				{
					return _deviceName;
				}
			}
		}

		public void UpdateDeviceName(string deviceName)
		{
			lock (_stateLock)
			{
				_deviceName = deviceName;
			}
		}

		/// <summary>
		/// Records or replaces the running entry for this sequence. The start time is taken from
		/// the caller, not from the clock.
		/// </summary>
		public void MarkStarted(Guid sequenceIdentifier, string sequenceName, DateTimeOffset startedAtUtc)
		{
			lock (_stateLock)
			{
				_activeExecutionsBySequence[sequenceIdentifier] = new ActiveSequenceExecution(
					ExecutionIdentifier: Guid.NewGuid(),
					SequenceIdentifier: sequenceIdentifier,
					SequenceName: sequenceName,
					StartedAtUtc: startedAtUtc);
			}
		}

		/// <summary>
		/// Moves a run from active to history. When an active entry exists, its name and start time
		/// take priority over the arguments, so the finished record matches what was shown while
		/// running. When no start was recorded, a record with a new id is built from the arguments
		/// alone.
		/// </summary>
		public void MarkCompleted(
			Guid sequenceIdentifier,
			string sequenceName,
			DateTimeOffset startedAtUtc,
			DateTimeOffset completedAtUtc,
			bool succeeded)
		{
			lock (_stateLock)
			{
				if (_activeExecutionsBySequence.TryGetValue(sequenceIdentifier, out var activeExecution))
				{
					// The entry is removed before insertion, so the same run never appears as both
					// running and completed in one snapshot.
					_activeExecutionsBySequence.Remove(sequenceIdentifier);
					sequenceName = activeExecution.SequenceName;
					startedAtUtc = activeExecution.StartedAtUtc;
					_completedExecutions.Insert(
						0,
						new CompletedSequenceExecution(
							ExecutionIdentifier: activeExecution.ExecutionIdentifier,
							SequenceIdentifier: sequenceIdentifier,
							SequenceName: sequenceName,
							StartedAtUtc: startedAtUtc,
							CompletedAtUtc: completedAtUtc,
							Succeeded: succeeded));
				}
				else
				{
					_completedExecutions.Insert(
						0,
						new CompletedSequenceExecution(
							ExecutionIdentifier: Guid.NewGuid(),
							SequenceIdentifier: sequenceIdentifier,
							SequenceName: sequenceName,
							StartedAtUtc: startedAtUtc,
							CompletedAtUtc: completedAtUtc,
							Succeeded: succeeded));
				}

				// Example: with 100 entries stored, one more insert makes 101, and
				// RemoveRange(100, 1) drops the single oldest entry at the end.
				if (_completedExecutions.Count > MaxHistoryEntries)
				{
					_completedExecutions.RemoveRange(MaxHistoryEntries, _completedExecutions.Count - MaxHistoryEntries);
				}
			}
		}

		/// <summary>
		/// Merges running entries (CompletedAtUtc null, IsRunning true) with history, orders them
		/// by start time newest first and keeps the first N. N below 1 becomes 1. Example: 2
		/// running and 5 completed with N = 3 gives the three most recently started of the seven,
		/// so a long-running entry can fall outside the result.
		/// </summary>
		public IReadOnlyList<PtzSequenceExecutionItemSnapshot> CreateSequenceSnapshot(int maxSequencesPerDevice)
		{
			int normalizedMaxSequencesPerDevice = Math.Max(1, maxSequencesPerDevice);
			lock (_stateLock)
			{
				List<PtzSequenceExecutionItemSnapshot> mergedExecutions = new List<PtzSequenceExecutionItemSnapshot>(
					_activeExecutionsBySequence.Count + _completedExecutions.Count);

				foreach (var activeExecution in _activeExecutionsBySequence.Values)
				{
					mergedExecutions.Add(new PtzSequenceExecutionItemSnapshot(
						ExecutionIdentifier: activeExecution.ExecutionIdentifier,
						SequenceIdentifier: activeExecution.SequenceIdentifier,
						SequenceName: activeExecution.SequenceName,
						StartedAtUtc: activeExecution.StartedAtUtc,
						CompletedAtUtc: null,
						IsRunning: true));
				}

				mergedExecutions.AddRange(_completedExecutions.Select(completed => new PtzSequenceExecutionItemSnapshot(
					ExecutionIdentifier: completed.ExecutionIdentifier,
					SequenceIdentifier: completed.SequenceIdentifier,
					SequenceName: completed.SequenceName,
					StartedAtUtc: completed.StartedAtUtc,
					CompletedAtUtc: completed.CompletedAtUtc,
					IsRunning: false)));

				return mergedExecutions
					.OrderByDescending(entry => entry.StartedAtUtc)
					.Take(normalizedMaxSequencesPerDevice)
					.ToList();
			}
		}
	}

	/// <summary>
	/// Owns the PTZ controller and the background loop for one device. Stop is final: _isStopped is
	/// never reset and _cts stays cancelled, so the service replaces a stopped runner with a new
	/// instance instead of restarting it.
	/// </summary>
	private sealed class DeviceSequenceRunner
	{
		/// <summary>
		/// Pause after a failed or throwing loop iteration before the next sequence is tried, in
		/// milliseconds.
		/// </summary>
		private const int FailureRetryDelayMilliseconds = 5000;
		/// <summary>
		/// Reachability results are reused for this many seconds before ONVIF is queried again.
		/// </summary>
		private const int DeviceReachabilityCheckIntervalSeconds = 30;
		/// <summary>
		/// Timeout handed to the ONVIF connection test, which runs on the loop thread.
		/// </summary>
		private const int DeviceReachabilityTimeoutSeconds = 10;
		private readonly PtzSequenceExecutionService _owner;
		private readonly IDevice _device;
		private readonly object _runnerLock = new();
		private readonly CancellationTokenSource _cts = new();
		/// <summary>
		/// Holds workflows for loop-triggered sequences only. It is guarded by _runnerLock because
		/// Stop clears it from another thread.
		/// </summary>
		private readonly Dictionary<Guid, SequenceWorkflowRuntime> _workflowsBySequence = new();
		/// <summary>
		/// Handles sequences whose trigger is not ActionTriggerLoop. The same instance is used on
		/// every loop pass.
		/// </summary>
		private readonly PtzActionSequenceScheduler _scheduledSequenceScheduler = new();
		/// <summary>
		/// Created inside RunLoopAsync and disposed by Stop after the loop has been waited for.
		/// </summary>
		private IPtzController? _controller;
		private Task? _runTask;
		private List<IActionSequence> _sequences = new();
		/// <summary>
		/// Used only to detect and log changes to the sequence set; it has no effect on execution.
		/// </summary>
		private string _lastSequenceSignature = string.Empty;
		private bool _isStopped;
		/// <summary>
		/// Until the first result is recorded, reachability counts as unknown.
		/// _lastKnownReachability starts as true, so an unknown state allows execution.
		/// </summary>
		private bool _hasReachabilityState;
		private DateTimeOffset _nextReachabilityCheckAtUtc = DateTimeOffset.MinValue;
		private bool _lastKnownReachability = true;

		public DeviceSequenceRunner(PtzSequenceExecutionService owner, IDevice device)
		{
			_owner = owner;
			_device = device;
		}

		public IDevice Device => _device;

		/// <summary>
		/// Stores the sequence list and launches the loop on the thread pool. A runner that has
		/// already been stopped ignores the call, so late starts cannot revive it.
		/// </summary>
		public void Start(List<IActionSequence> sequences)
		{
			using (LockHelper.Enter(_runnerLock))
			{
				if (_isStopped)
				{
					Logging.Debug($"PtzSequenceExecutionService - Ignored runner start request for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' because runner is already stopped.");
					return;
				}

				_sequences = sequences;
				_lastSequenceSignature = CreateSequenceSignature(sequences);
				Logging.Debug($"PtzSequenceExecutionService - Runner start for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' with {sequences.Count} PTZ sequence(s). Signature='{_lastSequenceSignature}'.");
				_runTask = Task.Run(() => RunLoopAsync(_cts.Token));
			}
		}

		/// <summary>
		/// Swaps the list reference under the lock. The loop picks up the new list on its next pass
		/// through GetCurrentEnabledSequencesSnapshot. The signature comparison only decides
		/// whether to log.
		/// </summary>
		public void UpdateSequences(List<IActionSequence> sequences)
		{
			using (LockHelper.Enter(_runnerLock))
			{
				string newSignature = CreateSequenceSignature(sequences);
				if (!string.Equals(_lastSequenceSignature, newSignature, StringComparison.Ordinal))
				{
					Logging.Debug($"PtzSequenceExecutionService - Runner sequence set changed for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}'. OldSignature='{_lastSequenceSignature}', NewSignature='{newSignature}'.");
					_lastSequenceSignature = newSignature;
				}
				_sequences = sequences;
			}
		}

		/// <summary>
		/// Flags and cancels under the lock, then waits for the loop outside it, so the loop can
		/// still take _runnerLock while it winds down. The wait is capped at 5 seconds. Any
		/// exception from the wait is only logged.
		/// </summary>
		public void Stop()
		{
			Logging.Debug($"PtzSequenceExecutionService - Runner stop requested for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}'.");
			using (LockHelper.Enter(_runnerLock))
			{
				_isStopped = true;
				_cts.Cancel();
			}

			try
			{
				_runTask?.Wait(TimeSpan.FromSeconds(5));
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
			}

			// If the loop's finally block already cleared the workflows, this finds none. If the
			// wait timed out, it closes the remaining workflows here with the current time.
			StopAllWorkflowsAndLog(DateTimeOffset.UtcNow);
			// Must run before the controller is disposed, because it moves the camera through that
			// controller.
			GoToHomePresetOnStop();
			_controller?.Dispose();
			_controller = null;
			Logging.Debug($"PtzSequenceExecutionService - Runner stop finished for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}'.");
		}

		/// <summary>
		/// Blocks for at most 10 seconds on the preset move. It is skipped when no home token is
		/// configured or the controller was never created. Errors are logged, not thrown, so Stop
		/// always continues.
		/// </summary>
		private void GoToHomePresetOnStop()
		{
			string homeToken = _device.PtzSettings?.HomePresetToken!;
			if (string.IsNullOrEmpty(homeToken) || _controller == null)
			{
				return;
			}
			try
			{
				Logging.Debug($"PtzSequenceExecutionService - Moving device {_device.CustomName} to home preset on stop");
				using (PtzMovementLogExecutionContext.BeginAutomaticScope())
				{
					_controller.GoToPreset(homeToken).Wait(TimeSpan.FromSeconds(10));
				}
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Warning($"PtzSequenceExecutionService - Failed to move device {_device.CustomName} to home preset on stop: {ex}");
			}
		}

		/// <summary>
		/// The background loop. Each pass filters the enabled sequences by reachability, reconciles
		/// loop workflows and records their starts and stops, ticks scheduled sequences, and then
		/// runs each loop sequence once. When there are no loop sequences it sleeps for one tick
		/// instead.
		/// </summary>
		private async Task RunLoopAsync(CancellationToken cancellationToken)
		{
			Logging.Info("PtzSequenceExecutionService - Starting PTZ sequence execution for device " + _device.CustomName);
			try
			{
				// Any exception from getting the factory or creating the controller ends the
				// runner through the general catch below, so no sequences run for this device.
				var factory = GlobalShelf.GetFromShelf<IPtzControllerFactory>();
				_controller = factory.Create(_device);

				// The move to the home preset is awaited before the first pass.
				await GoToHomePresetOnStartAsync(cancellationToken).ConfigureAwait(false);

				while (!cancellationToken.IsCancellationRequested && !_isStopped)
				{
					// An unreachable device yields an empty list. Reconcile then stops every loop
					// workflow, records each as completed, and skips scheduled ticks. When the
					// device is reachable again, each workflow restarts with a new run id.
					List<IActionSequence> enabledSequences = IsDeviceReachableForSequenceExecution()
						? GetCurrentEnabledSequencesSnapshot()
						: new List<IActionSequence>();
					var loopSequences = enabledSequences
						.Where(sequence => sequence.Trigger is ActionTriggerLoop)
						.ToList();
					var scheduledSequences = enabledSequences
						.Where(sequence => sequence.Trigger is not ActionTriggerLoop)
						.ToList();

					DateTimeOffset now = DateTimeOffset.UtcNow;
					// Reconciling before execution makes sure a start is recorded before the first
					// iteration, and a stop is recorded for sequences that were disabled or
					// removed.
					ReconcileSequenceWorkflows(loopSequences, now, out var startedWorkflows, out var stoppedWorkflows);

					foreach (var startedWorkflow in startedWorkflows)
					{
						var startedSequence = startedWorkflow.Sequence;
						// Activate always sets ActivatedAtUtc, so the fallback to now only
						// satisfies the nullable type.
						DateTimeOffset startedAt = startedWorkflow.ActivatedAtUtc ?? now;
						Logging.Info($"PtzSequenceExecutionService - Sequence workflow '{PtzSequenceExecutionService.ResolveSequenceName(startedSequence)}' started for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}'.");
						Logging.Debug($"PtzSequenceExecutionService - Workflow start details for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}', sequence '{PtzSequenceExecutionService.ResolveSequenceName(startedSequence)}': RunId='{startedWorkflow.ActiveRunIdentifier}', ActivatedAtUtc='{startedWorkflow.ActivatedAtUtc:O}'.");
						_owner.MarkSequenceExecutionStarted(_device, startedSequence, startedAt);
						PtzSequenceExecutionService.LogSequenceStartedEvent(_device, startedSequence);
					}

					foreach (var stoppedWorkflow in stoppedWorkflows)
					{
						var stoppedSequence = stoppedWorkflow.Sequence;
						DateTimeOffset completedAt = now;
						DateTimeOffset stoppedStartedAt = stoppedWorkflow.ActivatedAtUtc ?? completedAt;
						// Success means the most recent iteration did not fail. A workflow that
						// failed and later recovered is recorded as succeeded, because a
						// successful iteration clears LastFailureReason.
						bool stoppedSucceeded = string.IsNullOrWhiteSpace(stoppedWorkflow.LastFailureReason);
						Logging.Info($"PtzSequenceExecutionService - Sequence workflow '{PtzSequenceExecutionService.ResolveSequenceName(stoppedSequence)}' stopped for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}'.");
						Logging.Debug($"PtzSequenceExecutionService - Workflow stop details for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}', sequence '{PtzSequenceExecutionService.ResolveSequenceName(stoppedSequence)}': RunId='{stoppedWorkflow.ActiveRunIdentifier}', IterationCount={stoppedWorkflow.IterationCount}, ConsecutiveFailures={stoppedWorkflow.ConsecutiveFailures}, LastFailureReason='{stoppedWorkflow.LastFailureReason ?? "none"}'.");
						_owner.MarkSequenceExecutionCompleted(_device, stoppedSequence, stoppedStartedAt, completedAt, stoppedSucceeded);
						PtzSequenceExecutionService.LogSequenceStoppedEvent(_device, stoppedSequence);
					}

					// Scheduled sequences are ticked once per pass. When loop sequences exist, a
					// pass lasts as long as those runs, so scheduled ticks wait until every loop
					// sequence has finished an iteration.
					if (scheduledSequences.Count > 0)
					{
						await TickScheduledSequencesAsync(scheduledSequences, cancellationToken).ConfigureAwait(false);
					}

					// With no loop sequences, the pass is paced by the same 1000 ms value as the
					// service timer.
					if (loopSequences.Count == 0)
					{
						await Task.Delay(PtzSequenceExecutionService.TickIntervalMilliseconds, cancellationToken).ConfigureAwait(false);
						continue;
					}

					// Loop sequences run one after another on the shared controller, in list
					// order, with one iteration each per pass.
					foreach (var sequence in loopSequences)
					{
						if (cancellationToken.IsCancellationRequested || _isStopped)
						{
							break;
						}

						// The workflow can be missing if StopAllWorkflowsAndLog cleared the
						// dictionary after reconcile. The sequence is then skipped without
						// counting an iteration.
						if (!TryGetWorkflow(sequence.Identifier, out var workflow))
						{
							Logging.Debug($"PtzSequenceExecutionService - No workflow runtime found for sequence '{PtzSequenceExecutionService.ResolveSequenceName(sequence)}' on device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}'. Skipping iteration.");
							continue;
						}

						// The counter is incremented before the run, so failed and cancelled
						// iterations are counted too.
						long workflowIteration = workflow.MarkIterationStarted();
						string workflowRunIdentifier = workflow.ActiveRunIdentifier?.ToString() ?? "none";

						try
						{
							var homeToken = _device.PtzSettings?.HomePresetToken!;
							SequenceExecutionResult executionResult;
							using (Logging.SuppressExtendedLoggingLogsScope())
							{
								executionResult = await PtzActionSequenceScheduler.RunSequenceDirectAsync(
									sequence,
									_controller!,
									cancellationToken,
									homeToken).ConfigureAwait(false);
							}

							// Checked before Succeeded, so a run interrupted by stopping does not
							// mark the workflow failed or write a failure event.
							if (IsCanceledExecution(executionResult.Error, cancellationToken))
							{
								Logging.Debug($"PtzSequenceExecutionService - Workflow iteration {workflowIteration} for sequence '{PtzSequenceExecutionService.ResolveSequenceName(sequence)}' on device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' stopped due to cancellation (RunId='{workflowRunIdentifier}').");
								break;
							}

							if (executionResult.Succeeded)
							{
								// Returns true only when leaving the Failed state, so the recovery
								// message is logged once per failure streak.
								if (workflow.MarkIterationSucceeded(executionResult.CompletedAt))
								{
									Logging.Info($"PtzSequenceExecutionService - Sequence workflow '{PtzSequenceExecutionService.ResolveSequenceName(sequence)}' recovered for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}'.");
								}
							}
							else
							{
								string failureReason = executionResult.Error?.ToString() ?? "Unknown PTZ sequence execution error.";
								// Returns true only for the first failure of a streak. The event
								// log therefore gets one failure entry per streak, while the
								// warning below is written on every failed iteration.
								if (workflow.MarkIterationFailed(executionResult.CompletedAt, failureReason))
								{
									PtzSequenceExecutionService.LogSequenceFailedEvent(_device, sequence, failureReason);
								}
								
								Logging.Warning($"PtzSequenceExecutionService - Sequence workflow '{PtzSequenceExecutionService.ResolveSequenceName(sequence)}' failed for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' (RunId='{workflowRunIdentifier}', Iteration={workflowIteration}, ConsecutiveFailures={workflow.ConsecutiveFailures}): {failureReason}");
								// The pause is cancellable. If it is cancelled, the
								// OperationCanceledException handler below ends this pass.
								await Task.Delay(FailureRetryDelayMilliseconds, cancellationToken).ConfigureAwait(false);
							}
						}
						catch (OperationCanceledException ex)
						{
							Logging.Debug(ex);
							Logging.Debug($"PtzSequenceExecutionService - Workflow iteration {workflowIteration} for sequence '{PtzSequenceExecutionService.ResolveSequenceName(sequence)}' on device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' was canceled by exception (RunId='{workflowRunIdentifier}').");
							break;
						}
						catch (Exception ex)
						{
							Logging.Debug(ex);
							var failureAt = DateTimeOffset.UtcNow;
							string failureReason = ex.ToString();
							if (workflow.MarkIterationFailed(failureAt, failureReason))
							{
								PtzSequenceExecutionService.LogSequenceFailedEvent(_device, sequence, failureReason);
							}
							Logging.Error($"PtzSequenceExecutionService - Error executing sequence '{PtzSequenceExecutionService.ResolveSequenceName(sequence)}' for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' (RunId='{workflowRunIdentifier}', Iteration={workflowIteration}): {ex}");
							await Task.Delay(FailureRetryDelayMilliseconds, cancellationToken).ConfigureAwait(false);
						}
					}
				}
			}
			catch (OperationCanceledException ex)
			{
				Logging.Debug(ex);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Error($"PtzSequenceExecutionService - Runner for device {_device.CustomName} crashed: {ex}");
			}
			finally
			{
				StopAllWorkflowsAndLog(DateTimeOffset.UtcNow);
				Logging.Info("PtzSequenceExecutionService - Stopped PTZ sequence execution for device " + _device.CustomName);
			}
		}

		/// <summary>
		/// Does nothing until the controller exists. For each result the scheduler reports, it
		/// finds the matching sequence by id and records it. Results whose id is not in the list
		/// passed in are skipped.
		/// </summary>
		private async Task TickScheduledSequencesAsync(IReadOnlyCollection<IActionSequence> scheduledSequences, CancellationToken cancellationToken)
		{
			if (_controller == null)
			{
				return;
			}

			var homeToken = _device.PtzSettings?.HomePresetToken!;
			PtzSequenceSchedulerResult tickResult;
			using (Logging.SuppressExtendedLoggingLogsScope())
			{
				tickResult = await _scheduledSequenceScheduler.TickAsync(
					DateTimeOffset.UtcNow,
					scheduledSequences,
					_controller,
					cancellationToken,
					homeToken).ConfigureAwait(false);
			}

			foreach (var result in tickResult.ExecutedSequences)
			{
				// Stops recording remaining results once cancellation or stop is seen. Those
				// executions then get no history entry.
				if (cancellationToken.IsCancellationRequested || _isStopped)
				{
					break;
				}

				var executedSequence = scheduledSequences.FirstOrDefault(candidate => candidate.Identifier == result.SequenceIdentifier);
				if (executedSequence == null)
				{
					continue;
				}

				LogScheduledSequenceExecution(executedSequence, result, cancellationToken);
			}
		}

		/// <summary>
		/// A scheduled run is recorded only after it finishes. Its start and completion are written
		/// back to back, so it never appears as running in snapshots. A cancelled run is still
		/// recorded as completed, with Succeeded taken from the result, but it gets no failure
		/// event.
		/// </summary>
		private void LogScheduledSequenceExecution(
			IActionSequence sequence,
			SequenceExecutionResult result,
			CancellationToken cancellationToken)
		{
			bool canceledExecution = IsCanceledExecution(result.Error, cancellationToken);
			_owner.MarkSequenceExecutionStarted(_device, sequence, result.StartedAt);
			PtzSequenceExecutionService.LogSequenceStartedEvent(_device, sequence);
			_owner.MarkSequenceExecutionCompleted(
				_device,
				sequence,
				result.StartedAt,
				result.CompletedAt,
				result.Succeeded);

			if (!result.Succeeded && !canceledExecution)
			{
				string failureReason = result.Error?.ToString() ?? "Unknown PTZ sequence execution error.";
				PtzSequenceExecutionService.LogSequenceFailedEvent(_device, sequence, failureReason);
				Logging.Warning($"PtzSequenceExecutionService - Scheduled sequence '{PtzSequenceExecutionService.ResolveSequenceName(sequence)}' failed for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}': {failureReason}");
			}
			PtzSequenceExecutionService.LogSequenceStoppedEvent(_device, sequence);
		}

		/// <summary>
		/// Decides whether sequences may run on this pass. Non-ONVIF devices always pass. A device
		/// whose DiscoveredDevice is null is not ONVIF by this test, so it is treated as reachable.
		/// ONVIF devices are tested at most once per interval, and the cached answer is reused
		/// between tests.
		/// </summary>
		private bool IsDeviceReachableForSequenceExecution()
		{
			if (_device.DiscoveredDevice?.DiscoveredDeviceType != DiscoveredDeviceType.ONVIF)
			{
				return true;
			}

			var now = DateTimeOffset.UtcNow;
			if (_hasReachabilityState && now < _nextReachabilityCheckAtUtc)
			{
				return _lastKnownReachability;
			}

			// The next check time is set before testing, so a failed or slow test is not repeated
			// until 30 seconds later.
			_nextReachabilityCheckAtUtc = now.AddSeconds(DeviceReachabilityCheckIntervalSeconds);
			if (_device.DiscoveredDevice == null || _device.DeviceCredentials == null)
			{
				UpdateReachabilityState(false, "Missing discovery data or credentials.");
				return _lastKnownReachability;
			}

			// With no ONVIF service the stored state is left unchanged. Before any state exists
			// the device counts as reachable.
			if (!GlobalShelf.TryGetFromShelf<IOnvifService>(out var onvifService) || onvifService == null)
			{
				// Can't determine reachability without ONVIF service; keep previous state.
				if (!_hasReachabilityState)
				{
					return true;
				}
				return _lastKnownReachability;
			}

			try
			{
				var connectionResult = onvifService.TestConnectionAndAuthorization(
					_device.DiscoveredDevice,
					_device.DeviceCredentials,
					new Seconds(DeviceReachabilityTimeoutSeconds));
				// connectionResult.Data is taken as the reachability flag. Only the first
				// exception is kept as diagnostics.
				string? diagnostics = connectionResult.HasNoExceptions
					? null
					: connectionResult.Exceptions.FirstOrDefault()?.ToString();
				UpdateReachabilityState(connectionResult.Data, diagnostics);
				return _lastKnownReachability;
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Warning($"PtzSequenceExecutionService - Reachability check failed for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}': {ex}");
				// A thrown test counts as unreachable. The exception was already logged above, so
				// no diagnostics are passed.
				UpdateReachabilityState(false, null);
				return _lastKnownReachability;
			}
		}

		/// <summary>
		/// Logs only on the first determination or when the state changes, so repeated checks with
		/// the same result stay quiet.
		/// </summary>
		private void UpdateReachabilityState(bool isReachable, string? diagnostics)
		{
			if (!_hasReachabilityState || _lastKnownReachability != isReachable)
			{
				if (isReachable)
				{
					Logging.Info($"PtzSequenceExecutionService - Device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' is reachable again. Resuming PTZ sequence execution.");
				}
				else
				{
					Logging.Warning($"PtzSequenceExecutionService - Device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}' is currently unreachable. PTZ sequence execution is paused.");
					if (!string.IsNullOrWhiteSpace(diagnostics))
					{
						Logging.Debug($"PtzSequenceExecutionService - Reachability diagnostics for '{PtzSequenceExecutionService.ResolveDeviceName(_device)}': {diagnostics}");
					}
				}
			}

			_lastKnownReachability = isReachable;
			_hasReachabilityState = true;
		}

		/// <summary>
		/// Applies the same filter as ProcessAllDevices: enabled and at least one action. The
		/// result is a new list built under the lock, because UpdateSequences can replace
		/// _sequences from the timer thread.
		/// </summary>
		private List<IActionSequence> GetCurrentEnabledSequencesSnapshot()
		{
			using (LockHelper.Enter(_runnerLock))
			{
				return _sequences.Where(sequence => sequence.IsEnabled && sequence.Actions.Count > 0).ToList();
			}
		}

		/// <summary>
		/// Brings workflows in line with the current loop sequences. Known ids get the latest
		/// sequence object, new ids get an activated workflow, and ids no longer present are
		/// deactivated and removed. Example: workflows {A, B} and active {B, C} give started [C],
		/// stopped [A], and B updated.
		/// </summary>
		private void ReconcileSequenceWorkflows(
			IReadOnlyCollection<IActionSequence> activeSequences,
			DateTimeOffset atUtc,
			out List<SequenceWorkflowRuntime> startedWorkflows,
			out List<SequenceWorkflowRuntime> stoppedWorkflows)
		{
			startedWorkflows = new List<SequenceWorkflowRuntime>();
			stoppedWorkflows = new List<SequenceWorkflowRuntime>();
			var activeSequenceIdentifiers = activeSequences.Select(sequence => sequence.Identifier).ToHashSet();

			using (LockHelper.Enter(_runnerLock))
			{
				foreach (var activeSequence in activeSequences)
				{
					if (_workflowsBySequence.TryGetValue(activeSequence.Identifier, out var existingWorkflow))
					{
						existingWorkflow.UpdateSequence(activeSequence);
						continue;
					}

					var workflow = new SequenceWorkflowRuntime(activeSequence);
					// A new workflow starts as Stopped, which Activate accepts, so this is true
					// for every new entry.
					if (workflow.Activate(atUtc))
					{
						startedWorkflows.Add(workflow);
					}

					_workflowsBySequence[activeSequence.Identifier] = workflow;
				}

				var removedSequenceIdentifiers = _workflowsBySequence.Keys
					.Where(sequenceIdentifier => !activeSequenceIdentifiers.Contains(sequenceIdentifier))
					.ToList();

				foreach (var sequenceIdentifier in removedSequenceIdentifiers)
				{
					if (_workflowsBySequence.TryGetValue(sequenceIdentifier, out var workflow))
					{
						if (workflow.Deactivate(atUtc))
						{
							stoppedWorkflows.Add(workflow);
						}

						_workflowsBySequence.Remove(sequenceIdentifier);
					}
				}
			}
		}

		/// <summary>
		/// On a miss, workflow is set to null despite the non-nullable type, so callers must check
		/// the returned bool.
		/// </summary>
		private bool TryGetWorkflow(Guid sequenceIdentifier, out SequenceWorkflowRuntime workflow)
		{
			using (LockHelper.Enter(_runnerLock))
			{
				if (_workflowsBySequence.TryGetValue(sequenceIdentifier, out var existingWorkflow))
				{
					workflow = existingWorkflow;
					return true;
				}
			}

			workflow = null!;
			return false;
		}

		/// <summary>
		/// Deactivates and clears every workflow under the lock. It then writes completion records
		/// and stop events outside the lock, using the same success rule as the loop: no
		/// LastFailureReason.
		/// </summary>
		private void StopAllWorkflowsAndLog(DateTimeOffset atUtc)
		{
			List<SequenceWorkflowRuntime> stoppedWorkflows;
			using (LockHelper.Enter(_runnerLock))
			{
				stoppedWorkflows = new List<SequenceWorkflowRuntime>(_workflowsBySequence.Count);
				foreach (var workflow in _workflowsBySequence.Values)
				{
					if (workflow.Deactivate(atUtc))
					{
						stoppedWorkflows.Add(workflow);
					}
				}

				_workflowsBySequence.Clear();
			}

			foreach (var workflow in stoppedWorkflows)
			{
				DateTimeOffset completedAtUtc = atUtc;
				DateTimeOffset startedAtUtc = workflow.ActivatedAtUtc ?? completedAtUtc;
				bool succeeded = string.IsNullOrWhiteSpace(workflow.LastFailureReason);
				Logging.Debug($"PtzSequenceExecutionService - Force-stopping workflow for device '{PtzSequenceExecutionService.ResolveDeviceName(_device)}', sequence '{PtzSequenceExecutionService.ResolveSequenceName(workflow.Sequence)}': RunId='{workflow.ActiveRunIdentifier}', IterationCount={workflow.IterationCount}, ConsecutiveFailures={workflow.ConsecutiveFailures}.");
				_owner.MarkSequenceExecutionCompleted(_device, workflow.Sequence, startedAtUtc, completedAtUtc, succeeded);
				PtzSequenceExecutionService.LogSequenceStoppedEvent(_device, workflow.Sequence);
			}
		}

		/// <summary>
		/// A cancelled token counts as cancellation whatever the error is. Without cancellation,
		/// only the error's type decides.
		/// </summary>
		private static bool IsCanceledExecution(Exception? error, CancellationToken cancellationToken)
		{
			if (cancellationToken.IsCancellationRequested)
			{
				return true;
			}

			return error is OperationCanceledException or TaskCanceledException;
		}

		/// <summary>
		/// Moves the camera once, after the controller is created. A missing token or controller
		/// skips the move, and failures are only logged. A false result from GoToPreset is not
		/// logged.
		/// </summary>
		private async Task GoToHomePresetOnStartAsync(CancellationToken cancellationToken)
		{
			var homeToken = _device.PtzSettings?.HomePresetToken!;
			if (string.IsNullOrEmpty(homeToken) || _controller == null)
			{
				return;
			}
			try
			{
				Logging.Debug("PtzSequenceExecutionService - Moving device " + _device.CustomName + " to home preset on start");
				using (PtzMovementLogExecutionContext.BeginAutomaticScope())
				{
					var success = await _controller.GoToPreset(homeToken).ConfigureAwait(false);
					if (success)
					{
						Logging.Info($"PtzSequenceExecutionService - Device {_device.CustomName} moved to home preset '{homeToken}' on start");
					}
				}
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Warning($"PtzSequenceExecutionService - Failed to move device {_device.CustomName} to home preset on start: {ex}");
			}
		}

		/// <summary>
		/// Ids are sorted, so the same set in a different order gives the same signature. Each part
		/// reads id (32 hex digits):enabled:action count:resolved name, joined by '|'. Edits that
		/// keep the action count and name do not change it.
		/// </summary>
		private static string CreateSequenceSignature(IEnumerable<IActionSequence> sequences)
		{
			return string.Join(
				"|",
				sequences
					.OrderBy(sequence => sequence.Identifier)
					.Select(sequence => $"{sequence.Identifier:N}:{sequence.IsEnabled}:{sequence.Actions.Count}:{PtzSequenceExecutionService.ResolveSequenceName(sequence)}"));
		}
	}

	/// <summary>
	/// Status and counters for one loop sequence. Activate opens a run and resets the counters,
	/// MarkIteration* track failure streaks, and Deactivate closes the run while leaving the
	/// counters readable for the completion record. It has no lock of its own.
	/// </summary>
	private sealed class SequenceWorkflowRuntime
	{
		public SequenceWorkflowRuntime(IActionSequence sequence)
		{
			Sequence = sequence ?? throw new ArgumentNullException(nameof(sequence));
			Status = PtzSequenceWorkflowStatus.Stopped;
			LastStatusChangedAtUtc = DateTimeOffset.UtcNow;
		}

		public IActionSequence Sequence { get; private set; }
		public Guid SequenceIdentifier => Sequence.Identifier;
		public PtzSequenceWorkflowStatus Status { get; private set; }
		public DateTimeOffset? ActivatedAtUtc { get; private set; }
		public DateTimeOffset LastStatusChangedAtUtc { get; private set; }
		public Guid? ActiveRunIdentifier { get; private set; }
		public long IterationCount { get; private set; }
		public int ConsecutiveFailures { get; private set; }
		public string? LastFailureReason { get; private set; }

		public void UpdateSequence(IActionSequence sequence)
		{
			Sequence = sequence ?? throw new ArgumentNullException(nameof(sequence));
		}

		/// <summary>
		/// Returns false if the workflow is already active, in Starting, Running or Failed.
		/// Otherwise it passes through Starting to Running at the same time, and sets a new run id,
		/// start time and cleared counters.
		/// </summary>
		public bool Activate(DateTimeOffset atUtc)
		{
			if (Status is PtzSequenceWorkflowStatus.Starting or PtzSequenceWorkflowStatus.Running or PtzSequenceWorkflowStatus.Failed)
			{
				return false;
			}

			TransitionTo(PtzSequenceWorkflowStatus.Starting, atUtc);
			TransitionTo(PtzSequenceWorkflowStatus.Running, atUtc);
			ActivatedAtUtc = atUtc;
			ActiveRunIdentifier = Guid.NewGuid();
			IterationCount = 0;
			ConsecutiveFailures = 0;
			LastFailureReason = null;
			return true;
		}

		/// <summary>
		/// Returns false if the workflow is already Stopped or Stopping. ActivatedAtUtc, the
		/// counters and LastFailureReason are kept, so callers can read them after stopping.
		/// </summary>
		public bool Deactivate(DateTimeOffset atUtc)
		{
			if (Status is PtzSequenceWorkflowStatus.Stopped or PtzSequenceWorkflowStatus.Stopping)
			{
				return false;
			}

			TransitionTo(PtzSequenceWorkflowStatus.Stopping, atUtc);
			TransitionTo(PtzSequenceWorkflowStatus.Stopped, atUtc);
			return true;
		}

		public long MarkIterationStarted()
		{
			IterationCount++;
			return IterationCount;
		}

		/// <summary>
		/// Clears the failure streak every time, but returns true only when this success moves the
		/// workflow out of Failed.
		/// </summary>
		public bool MarkIterationSucceeded(DateTimeOffset atUtc)
		{
			ConsecutiveFailures = 0;
			LastFailureReason = null;
			if (Status != PtzSequenceWorkflowStatus.Failed)
			{
				return false;
			}

			TransitionTo(PtzSequenceWorkflowStatus.Running, atUtc);
			return true;
		}

		/// <summary>
		/// Increments the streak and stores the reason every time, but returns true only when the
		/// workflow enters Failed.
		/// </summary>
		public bool MarkIterationFailed(DateTimeOffset atUtc, string reason)
		{
			ConsecutiveFailures++;
			LastFailureReason = reason;
			if (Status == PtzSequenceWorkflowStatus.Failed)
			{
				return false;
			}

			TransitionTo(PtzSequenceWorkflowStatus.Failed, atUtc);
			return true;
		}

		/// <summary>
		/// Same-state transitions are ignored, so LastStatusChangedAtUtc changes only on a real
		/// status change.
		/// </summary>
		private void TransitionTo(PtzSequenceWorkflowStatus newStatus, DateTimeOffset atUtc)
		{
			if (Status == newStatus)
			{
				return;
			}

			Status = newStatus;
			LastStatusChangedAtUtc = atUtc;
		}
	}

	/// <summary>
	/// Starting and Stopping are passed through within a single Activate or Deactivate call.
	/// Outside those calls a workflow is Stopped, Running or Failed.
	/// </summary>
	private enum PtzSequenceWorkflowStatus
	{
		Stopped,
		Starting,
		Running,
		Failed,
		Stopping
	}

	/// <summary>
	/// Used both as the timer period and as the runner's idle delay.
	/// </summary>
	private const int TickIntervalMilliseconds = 1000;
	/// <summary>
	/// Delay before the first timer tick after StartOperations.
	/// </summary>
	private const int StartupDelayMilliseconds = 10000;
	/// <summary>
	/// Lifetime of the token source created in GoToHomePresetAsync.
	/// </summary>
	private const int HomePresetTimeoutSeconds = 30;
	private readonly object _lock = new();
	/// <summary>
	/// One runner per device id. Entries are added and removed by the timer tick and by
	/// StopOperations.
	/// </summary>
	private readonly ConcurrentDictionary<Guid, DeviceSequenceRunner> _runners = new();
	/// <summary>
	/// History per device id, kept only for current PTZ cameras. Entries are created by the tick
	/// and by runner reports, and the tick prunes the rest.
	/// </summary>
	private readonly ConcurrentDictionary<Guid, DeviceExecutionRuntimeState> _deviceExecutionStates = new();
	/// <summary>
	/// Devices whose license-blocked event has already been written. It is used as a set, so the
	/// event is written once until a slot is acquired again.
	/// </summary>
	private readonly ConcurrentDictionary<Guid, byte> _loggedLicenseBlockedDevices = new();
	private System.Threading.Timer? _tickTimer;
	private bool _isRunning;
	private bool _isDisposed;

	public bool IsRunning => _isRunning;

	/// <summary>
	/// Lists every configured PTZ camera, including those without history, which get an empty list.
	/// It then adds history entries for ids not found in the configuration. The result is sorted by
	/// name, then id. If reading the configuration fails, the result holds only history entries.
	/// </summary>
	public PtzSequenceExecutionSnapshot CreateExecutionSnapshot(int maxSequencesPerDevice = 3)
	{
		int normalizedMaxSequencesPerDevice = Math.Max(1, maxSequencesPerDevice);
		var cameras = new List<PtzSequenceExecutionCameraSnapshot>();
		var processedDeviceIds = new HashSet<Guid>();

		try
		{
			var configuration = GlobalShelf.TryGetFromShelf<IAppRuntime>()?.Configuration;
			if (configuration != null)
			{
				var ptzDevices = configuration
					.GetAllDevicesRecursively()
					.Where(IsPtzCamera)
					.OrderBy(ResolveDeviceName, StringComparer.Ordinal)
					.ToList();

				foreach (var device in ptzDevices)
				{
					processedDeviceIds.Add(device.Identifier);
					string deviceName = ResolveDeviceName(device);
					var sequenceExecutions = _deviceExecutionStates.TryGetValue(device.Identifier, out var executionState)
						? executionState.CreateSequenceSnapshot(normalizedMaxSequencesPerDevice)
						: Array.Empty<PtzSequenceExecutionItemSnapshot>();
					cameras.Add(new PtzSequenceExecutionCameraSnapshot(device.Identifier, deviceName, sequenceExecutions));
				}
			}
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"PtzSequenceExecutionService.CreateExecutionSnapshot - Failed to read configured PTZ cameras: {ex}");
		}

		foreach (var executionState in _deviceExecutionStates.Values)
		{
			if (processedDeviceIds.Contains(executionState.DeviceIdentifier))
			{
				continue;
			}

			cameras.Add(new PtzSequenceExecutionCameraSnapshot(
				DeviceIdentifier: executionState.DeviceIdentifier,
				DeviceName: executionState.DeviceName,
				Sequences: executionState.CreateSequenceSnapshot(normalizedMaxSequencesPerDevice)));
		}

		return new PtzSequenceExecutionSnapshot(
			cameras
				.OrderBy(camera => camera.DeviceName, StringComparer.Ordinal)
				.ThenBy(camera => camera.DeviceIdentifier)
				.ToList());
	}

	/// <summary>
	/// Creates a timer whose first tick fires 10 seconds later and then every second. A second call
	/// while running and any call after shutdown do nothing.
	/// </summary>
	public void StartOperations()
	{
		Logging.Debug($"{GetType().Name}.StartOperations started");
		if (CoreInitializer.HasBeenShutdown)
		{
			Logging.Debug($"{GetType().Name}.StartOperations - Shutdown requested, aborting");
			return;
		}

		using (LockHelper.Enter(_lock))
		{
			if (_isRunning)
			{
				Logging.Debug($"{GetType().Name}.StartOperations - Already running");
				return;
			}

			Logging.Info($"PtzSequenceExecutionService starting with {StartupDelayMilliseconds}ms delay");
			_tickTimer = new System.Threading.Timer(OnTick, null, StartupDelayMilliseconds, TickIntervalMilliseconds);
			_isRunning = true;
		}
		Logging.Debug($"{GetType().Name}.StartOperations completed");
	}

	/// <summary>
	/// Takes the runners out and disposes the timer under the lock, then stops each runner outside
	/// it. Each stop can wait up to 5 seconds for the loop and 10 for the home move. It then moves
	/// every home-preset device home, waiting up to 60 seconds, and clears the history.
	/// </summary>
	public void StopOperations()
	{
		Logging.Debug($"{GetType().Name}.StopOperations started");
		List<DeviceSequenceRunner> runners;
		using (LockHelper.Enter(_lock))
		{
			if (!_isRunning)
			{
				Logging.Debug($"{GetType().Name}.StopOperations - Not running");
				return;
			}

			_tickTimer?.Dispose();
			_tickTimer = null;
			runners = _runners.Values.ToList();
			_runners.Clear();
			_isRunning = false;
		}

		// Each runner has disposed its controller before the all-device home move below creates
		// fresh controllers.
		foreach (var runner in runners)
		{
			runner.Stop();
			ReleaseLicenseSlot(runner.Device);
		}

		// Move all PTZ cameras to their home position before shutting down
		GoToHomePresetsForAllDevicesAsync().Wait(TimeSpan.FromSeconds(60));

		_deviceExecutionStates.Clear();
		Logging.Info("PtzSequenceExecutionService stopped");
	}

	/// <summary>
	/// Targets every configured device with a home token, whether or not it had a runner. The moves
	/// run concurrently.
	/// </summary>
	private async Task GoToHomePresetsForAllDevicesAsync()
	{
		if (!GlobalShelf.TryGetFromShelf<IAppRuntime>(out var runtime))
		{
			return;
		}

		var configuration = runtime?.Configuration;
		if (configuration == null)
		{
			return;
		}

		var devicesWithHomePreset = configuration
			.GetAllDevicesRecursively()
			.Where(d => !string.IsNullOrEmpty(d.PtzSettings?.HomePresetToken))
			.ToList();

		if (devicesWithHomePreset.Count == 0)
		{
			Logging.Debug("PtzSequenceExecutionService - No devices with home preset configured");
			return;
		}

		Logging.Info($"PtzSequenceExecutionService - Moving {devicesWithHomePreset.Count} device(s) to home preset");

		var tasks = devicesWithHomePreset.Select(device => GoToHomePresetAsync(device));
		await Task.WhenAll(tasks.ToList()).ConfigureAwait(false);
	}

	/// <summary>
	/// Uses a controller of its own, created here and disposed in finally, so it does not depend on
	/// any runner's state.
	/// </summary>
	private async Task GoToHomePresetAsync(IDevice device)
	{
		var homeToken = device.PtzSettings?.HomePresetToken!;
		if (string.IsNullOrEmpty(homeToken))
		{
			return;
		}

		IPtzController? controller = null;
		try
		{
			var factory = GlobalShelf.GetFromShelf<IPtzControllerFactory>();
			controller = factory.Create(device);

			using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(HomePresetTimeoutSeconds)))
			{
				using (PtzMovementLogExecutionContext.BeginAutomaticScope())
				{
					var success = await controller.GoToPreset(homeToken).ConfigureAwait(false);
					if (success)
					{
						Logging.Info($"PtzSequenceExecutionService - Device {device.CustomName} moved to home preset '{homeToken}'");
					}
					else
					{
						Logging.Warning($"PtzSequenceExecutionService - Device {device.CustomName} failed to move to home preset '{homeToken}'");
					}
				}
			}
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Error($"PtzSequenceExecutionService - Error moving device {device.CustomName} to home preset: {ex}");
		}
		finally
		{
			controller?.Dispose();
		}
	}

	/// <summary>
	/// The flag makes repeated Dispose calls a no-op. StopOperations already returns early when the
	/// service is not running.
	/// </summary>
	public void Dispose()
	{
		if (_isDisposed)
		{
			return;
		}
		_isDisposed = true;
		StopOperations();
	}

	/// <summary>
	/// Ticks that fire after shutdown or after StopOperations cleared _isRunning do nothing.
	/// </summary>
	private void OnTick(object? state)
	{
		if (CoreInitializer.HasBeenShutdown || !_isRunning)
		{
			return;
		}

		CoreHelper.TryCatchLogAndIgnore(() => ProcessAllDevices());
	}

	/// <summary>
	/// One pass over the configuration. It refreshes history names, creates, updates or removes
	/// runners according to enabled sequences and license slots, removes runners for devices no
	/// longer configured, and prunes history for devices that are not PTZ cameras.
	/// </summary>
	private void ProcessAllDevices()
	{
		if (!GlobalShelf.TryGetFromShelf<IAppRuntime>(out var runtime))
		{
			return;
		}

		var configuration = runtime?.Configuration;
		if (configuration == null)
		{
			return;
		}
		var devices = configuration.GetAllDevicesRecursively().ToList();
		var deviceIds = new HashSet<Guid>();
		Logging.Debug($"PtzSequenceExecutionService.ProcessAllDevices - Processing {devices.Count} device(s). " +
			$"ActiveRunnerCountBefore={_runners.Count}, RuntimeStateCountBefore={_deviceExecutionStates.Count}.");

		foreach (var device in devices)
		{
			// Any device with at least one sequence, enabled or not, counts as a PTZ camera and
			// keeps a history entry.
			if (IsPtzCamera(device))
			{
				deviceIds.Add(device.Identifier);
				UpdateDeviceExecutionStateName(device);
			}

			if (device.PtzSettings?.ActionSequences == null)
			{
				continue;
			}

			List<IActionSequence> enabledSequences;
			try
			{
				// The collection is copied first. If another thread modifies it during the copy,
				// the resulting InvalidOperationException skips this device for one tick and
				// leaves its runner unchanged.
				enabledSequences = device.PtzSettings.ActionSequences
					.ToList()
					.Where(s => s.IsEnabled && s.Actions.Count > 0)
					.Cast<IActionSequence>()
					.ToList();
			}
			catch (InvalidOperationException ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"PtzSequenceExecutionService - Skipping PTZ sequence snapshot for device '{PtzSequenceExecutionService.ResolveDeviceName(device)}' due to concurrent sequence modifications: {ex}");
				continue;
			}

			// No runnable sequences: an existing runner is stopped and its slot released. Without
			// a runner, any provisional license session is cleared.
			if (enabledSequences.Count == 0)
			{
				if (_runners.TryRemove(device.Identifier, out var runner))
				{
					runner.Stop();
					Logging.Debug($"PtzSequenceExecutionService - Removed runner for device {device.CustomName} (no active PTZ sequences)");
					ReleaseLicenseSlot(device);
				}
				else
				{
					ClearProvisionalLicenseSession(device);
				}
				continue;
			}

			// A new runner needs a slot first. If TryAdd loses to another entry for the same id,
			// the slot just acquired is released.
			if (!_runners.TryGetValue(device.Identifier, out var existingRunner))
			{
				if (!TryAcquireLicenseSlot(device))
				{
					Logging.Debug($"PtzSequenceExecutionService - Runner not created for device '{PtzSequenceExecutionService.ResolveDeviceName(device)}' because no license slot is available.");
					continue;
				}

				var runner = new DeviceSequenceRunner(this, device);
				if (_runners.TryAdd(device.Identifier, runner))
				{
					Logging.Info($"PtzSequenceExecutionService - Created runner for device {device.CustomName} with {enabledSequences.Count} PTZ sequence(s)");
					runner.Start(enabledSequences);
				}
				else
				{
					Logging.Debug($"PtzSequenceExecutionService - Runner add race detected for device '{PtzSequenceExecutionService.ResolveDeviceName(device)}'. Releasing provisional license slot.");
					ReleaseLicenseSlot(device);
				}
				continue;
			}

			// An existing runner whose slot is no longer valid is stopped, its slot is released,
			// and a blocked event is written if one is not already recorded.
			if (!HasValidLicenseSlot(device))
			{
				if (_runners.TryRemove(device.Identifier, out var removedRunner))
				{
					removedRunner.Stop();
					Logging.Warning($"PtzSequenceExecutionService - Removed runner for device {device.CustomName} (license slot revoked)");
					ReleaseLicenseSlot(device);
					if (_loggedLicenseBlockedDevices.TryAdd(device.Identifier, 0))
					{
						LogLicenseBlockedEvent(device);
					}
				}
				continue;
			}

			// With a valid slot, only the sequence list is handed over; the runner keeps running.
			existingRunner.UpdateSequences(enabledSequences);
		}

		// Runners whose device id is gone from the configuration are stopped and their slots
		// released.
		var allDeviceIds = devices.Select(d => d.Identifier).ToHashSet();
		var orphanedIds = _runners.Keys.Where(id => !allDeviceIds.Contains(id)).ToList();
		foreach (var id in orphanedIds)
		{
			if (_runners.TryRemove(id, out var runner))
			{
				runner.Stop();
				Logging.Debug($"PtzSequenceExecutionService - Removed orphaned runner {id}");
				ReleaseLicenseSlot(runner.Device);
			}
		}

		// History for devices that are no longer PTZ cameras is discarded, including their past
		// runs.
		foreach (var id in _deviceExecutionStates.Keys.ToList())
		{
			if (!deviceIds.Contains(id))
			{
				_deviceExecutionStates.TryRemove(id, out _);
			}
		}
		Logging.Debug($"PtzSequenceExecutionService.ProcessAllDevices - Completed. ActiveRunnerCountAfter={_runners.Count}, RuntimeStateCountAfter={_deviceExecutionStates.Count}, PtzDeviceCount={deviceIds.Count}.");
	}

	/// <summary>
	/// In TESTMODE, or when no license service is available, it allows the runner without calling
	/// OnBeingInUseStarted. Otherwise it follows ShouldBeInUse. A grant marks the slot in use and
	/// clears the blocked flag. A denial writes the blocked event once per blocked period.
	/// </summary>
	private bool TryAcquireLicenseSlot(IDevice device)
	{
		if (CoreInitializer.TESTMODE)
		{
			Logging.Debug($"PtzSequenceExecutionService - License slot acquisition bypassed in TESTMODE for device '{PtzSequenceExecutionService.ResolveDeviceName(device)}'.");
			return true;
		}

		if (!GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) || licenseUsageService == null)
		{
			Logging.Debug($"PtzSequenceExecutionService - License usage service unavailable. Allowing runner for device '{PtzSequenceExecutionService.ResolveDeviceName(device)}'.");
			return true;
		}

		bool canUse = licenseUsageService.ShouldBeInUse(device);
		Logging.Debug($"PtzSequenceExecutionService - License slot decision for device '{PtzSequenceExecutionService.ResolveDeviceName(device)}': CanUse={canUse}.");
		if (canUse)
		{
			licenseUsageService.OnBeingInUseStarted(device);
			_loggedLicenseBlockedDevices.TryRemove(device.Identifier, out _);
		}
		else
		{
			if (_loggedLicenseBlockedDevices.TryAdd(device.Identifier, 0))
			{
				LogLicenseBlockedEvent(device);
			}
		}

		return canUse;
	}

	/// <summary>
	/// Treated as valid in TESTMODE and when no license service is available, matching
	/// TryAcquireLicenseSlot.
	/// </summary>
	private static bool HasValidLicenseSlot(IDevice device)
	{
		if (CoreInitializer.TESTMODE)
		{
			return true;
		}

		if (!GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) || licenseUsageService == null)
		{
			return true;
		}

		return licenseUsageService.HasActiveSlotForDevice(device);
	}

	/// <summary>
	/// No-op in TESTMODE or without a license service, matching the cases where acquisition skipped
	/// OnBeingInUseStarted.
	/// </summary>
	private static void ReleaseLicenseSlot(IDevice device)
	{
		if (CoreInitializer.TESTMODE)
		{
			return;
		}

		if (!GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) || licenseUsageService == null)
		{
			return;
		}

		licenseUsageService.OnBeingInUseStopped(device);
	}

	/// <summary>
	/// Used when a device needs no runner and none exists.
	/// </summary>
	private static void ClearProvisionalLicenseSession(IDevice device)
	{
		if (CoreInitializer.TESTMODE)
		{
			return;
		}

		if (!GlobalShelf.TryGetFromShelf<ILicenseUsageService>(out var licenseUsageService) || licenseUsageService == null)
		{
			return;
		}

		licenseUsageService.OnBeingInUseNotRequired(device);
	}

	/// <summary>
	/// Names the device by CustomName or id, not by ResolveDeviceName. The entry is stamped with
	/// local time (DateTime.Now).
	/// </summary>
	private static void LogLicenseBlockedEvent(IDevice device)
	{
		if (!GlobalShelf.TryGetFromShelf<IEventLogService>(out var eventLogService) || eventLogService == null)
		{
			return;
		}

		string deviceName = device.CustomName ?? device.Identifier.ToString();
		Logging.Warning($"PtzSequenceExecutionService - PTZ sequence blocked for device '{deviceName}' (no license slot)");
		eventLogService.AddLogEntry(new PtzSequenceBlockedNoLicenseEventLogEntry(
			DateTime.Now,
			new[] { deviceName },
			new[] { device.Identifier }));
	}

	/// <summary>
	/// The name and id arrays are in parallel order: device first, then sequence. Errors while
	/// writing are logged and swallowed, so recording never stops a runner.
	/// </summary>
	private static void LogSequenceStartedEvent(IDevice device, IActionSequence sequence)
	{
		if (!GlobalShelf.TryGetFromShelf<IEventLogService>(out var eventLogService) || eventLogService == null)
		{
			return;
		}

		string deviceName = ResolveDeviceName(device);
		string sequenceName = ResolveSequenceName(sequence);
		try
		{
			Logging.Debug($"PtzSequenceExecutionService - Writing PTZ sequence start event log entry for device '{deviceName}', sequence '{sequenceName}'.");
			eventLogService.AddLogEntry(new PtzSequenceStartedEventLogEntry(
				DateTime.Now,
				new[] { deviceName, sequenceName },
				new[] { device.Identifier, sequence.Identifier }));
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"PtzSequenceExecutionService - Failed to log PTZ sequence start event for device '{deviceName}', sequence '{sequenceName}': {ex}");
		}
	}

	private static void LogSequenceStoppedEvent(IDevice device, IActionSequence sequence)
	{
		if (!GlobalShelf.TryGetFromShelf<IEventLogService>(out var eventLogService) || eventLogService == null)
		{
			return;
		}

		string deviceName = ResolveDeviceName(device);
		string sequenceName = ResolveSequenceName(sequence);
		try
		{
			Logging.Debug($"PtzSequenceExecutionService - Writing PTZ sequence stop event log entry for device '{deviceName}', sequence '{sequenceName}'.");
			eventLogService.AddLogEntry(new PtzSequenceStoppedEventLogEntry(
				DateTime.Now,
				new[] { deviceName, sequenceName },
				new[] { device.Identifier, sequence.Identifier }));
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"PtzSequenceExecutionService - Failed to log PTZ sequence stop event for device '{deviceName}', sequence '{sequenceName}': {ex}");
		}
	}

	/// <summary>
	/// Same layout as the start and stop events, with the failure reason appended as a third
	/// string.
	/// </summary>
	private static void LogSequenceFailedEvent(IDevice device, IActionSequence sequence, string reason)
	{
		if (!GlobalShelf.TryGetFromShelf<IEventLogService>(out var eventLogService) || eventLogService == null)
		{
			return;
		}

		string deviceName = ResolveDeviceName(device);
		string sequenceName = ResolveSequenceName(sequence);
		try
		{
			Logging.Debug($"PtzSequenceExecutionService - Writing PTZ sequence failure event log entry for device '{deviceName}', sequence '{sequenceName}'.");
			eventLogService.AddLogEntry(new PtzSequenceFailedEventLogEntry(
				DateTime.Now,
				new[] { deviceName, sequenceName, reason },
				new[] { device.Identifier, sequence.Identifier }));
		}
		catch (Exception ex)
		{
			Logging.Debug(ex);
			Logging.Warning($"PtzSequenceExecutionService - Failed to log PTZ sequence failure event for device '{deviceName}', sequence '{sequenceName}': {ex}");
		}
	}

	/// <summary>
	/// GetOrAdd creates the device's history on first use, then the name is refreshed on every
	/// call.
	/// </summary>
	private void MarkSequenceExecutionStarted(IDevice device, IActionSequence sequence, DateTimeOffset startedAtUtc)
	{
		var executionState = _deviceExecutionStates.GetOrAdd(
			device.Identifier,
			identifier => new DeviceExecutionRuntimeState(identifier, ResolveDeviceName(device)));
		executionState.UpdateDeviceName(ResolveDeviceName(device));
		executionState.MarkStarted(sequence.Identifier, sequence.Name, startedAtUtc);
	}

	private void MarkSequenceExecutionCompleted(
		IDevice device,
		IActionSequence sequence,
		DateTimeOffset startedAtUtc,
		DateTimeOffset completedAtUtc,
		bool succeeded)
	{
		var executionState = _deviceExecutionStates.GetOrAdd(
			device.Identifier,
			identifier => new DeviceExecutionRuntimeState(identifier, ResolveDeviceName(device)));
		executionState.UpdateDeviceName(ResolveDeviceName(device));
		// Passes the raw sequence.Name, not ResolveSequenceName, so the stored name can be null or
		// blank.
		executionState.MarkCompleted(sequence.Identifier, sequence.Name, startedAtUtc, completedAtUtc, succeeded);
	}

	private void UpdateDeviceExecutionStateName(IDevice device)
	{
		var executionState = _deviceExecutionStates.GetOrAdd(
			device.Identifier,
			identifier => new DeviceExecutionRuntimeState(identifier, ResolveDeviceName(device)));
		executionState.UpdateDeviceName(ResolveDeviceName(device));
	}

	/// <summary>
	/// True when the device has at least one sequence, whether or not any is enabled or has
	/// actions.
	/// </summary>
	private static bool IsPtzCamera(IDevice device)
	{
		if (device == null)
		{
			return false;
		}

		return device.PtzSettings?.ActionSequences?.Count > 0;
	}

	/// <summary>
	/// Prefers CustomName, then Name, then the id string, trimming the chosen name. Example:
	/// CustomName "  " and Name " Cam 1 " give "Cam 1".
	/// </summary>
	private static string ResolveDeviceName(IDevice device)
	{
		if (!string.IsNullOrWhiteSpace(device.CustomName))
		{
			return device.CustomName.Trim();
		}

		if (!string.IsNullOrWhiteSpace(device.Name))
		{
			return device.Name.Trim();
		}

		return device.Identifier.ToString();
	}

	/// <summary>
	/// Uses the trimmed Name, or the id string when the name is blank.
	/// </summary>
	private static string ResolveSequenceName(IActionSequence sequence)
	{
		if (!string.IsNullOrWhiteSpace(sequence.Name))
		{
			return sequence.Name.Trim();
		}

		return sequence.Identifier.ToString();
	}
}
