/*
 * Keeps an ordered, observable list of action sequences and, on each TickAsync, runs at most one
 * due sequence against a PTZ controller. For each sequence it keeps runtime state under its
 * identifier: the current trigger window obtained from the sequence's Trigger, and whether the
 * sequence has already run in that window. Sequences are tried by SortOrder, then by name. The
 * first one that is enabled, has actions, has a window that has started and has not yet run in
 * that window is executed, and then the tick stops. Every collection change rewrites SortOrder to
 * list positions and drops state for removed items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public class PtzActionSequenceScheduler
{
  /// <summary>
  /// Entries are created lazily by GetOrCreateState and removed on sequence removal or by
  /// CleanupStates.
  /// </summary>
  private readonly Dictionary<Guid, SequenceRuntimeState> _sequenceStates = new();

  public PtzActionSequenceScheduler()
  {
    Sequences = new ObservableCollection<IActionSequence>();
    // Subscribing here keeps SortOrder equal to list position even when callers edit Sequences
    // directly instead of using AddSequence.
    Sequences.CollectionChanged += OnSequencesChanged;
  }

  public ObservableCollection<IActionSequence> Sequences { get; }

  public void AddSequence(IActionSequence sequence)
  {
    if (sequence is null)
    {
      throw new ArgumentNullException(nameof(sequence));
    }

    // A sequence that is already present is ignored. A new one gets max SortOrder + 1 (for example
    // 3 after 0, 1, 2), and the Add then renumbers every item to its index.
    if (!Sequences.Contains(sequence))
    {
      sequence.SortOrder = GetNextSortOrder();
      Sequences.Add(sequence);
    }
  }

  public bool RemoveSequence(Guid identifier)
  {
    var sequence = Sequences.FirstOrDefault(s => s.Identifier == identifier);
    if (sequence is null)
    {
      return false;
    }

    Sequences.Remove(sequence);
    _sequenceStates.Remove(identifier);
    RecalculateSortOrders();
    return true;
  }

  public void MoveSequence(Guid identifier, int newIndex)
  {
    var sequence = Sequences.FirstOrDefault(s => s.Identifier == identifier);
    if (sequence is null)
    {
      return;
    }

    var currentIndex = Sequences.IndexOf(sequence);
    // The new index is compared before clamping; an out-of-range value such as 5 in a three-item
    // list is clamped to 2.
    if (currentIndex == -1 || currentIndex == newIndex)
    {
      return;
    }

    newIndex = Math.Clamp(newIndex, 0, Sequences.Count - 1);
    Sequences.Move(currentIndex, newIndex);
    RecalculateSortOrders();
  }

  /// <summary>
  /// Static twin of RunSequenceAsync with identical steps; it neither reads nor updates any
  /// scheduler state.
  /// </summary>
  public static async Task<SequenceExecutionResult> RunSequenceDirectAsync(IActionSequence sequence, IPtzController controller, CancellationToken cancellationToken, string? homePresetToken = null)
  {
    if (sequence is null)
    {
      throw new ArgumentNullException(nameof(sequence));
    }

    if (controller is null)
    {
      throw new ArgumentNullException(nameof(controller));
    }

    using var movementLogScope = PtzMovementLogExecutionContext.BeginSequenceScope(sequence.Name);
    var startedAt = DateTimeOffset.UtcNow;
    // Iterating a copy keeps the loop independent of changes made to sequence.Actions while
    // actions are awaited.
    var actionsSnapshot = CreateActionsSnapshot(sequence);
    var actionResults = new List<PtzActionExecutionRecord>(actionsSnapshot.Count);
    Exception? executionError = null;

    // Failure to reach the home preset is only logged; the sequence still runs.
    if (!string.IsNullOrWhiteSpace(homePresetToken))
    {
      try
      {
        Logging.Debug("[PTZ Sequence] Moving to home preset before sequence: " + homePresetToken);
        await controller.GoToPreset(homePresetToken!).ConfigureAwait(false);
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        Logging.Warning($"[PTZ Sequence] Failed to move to home preset before sequence: {ex}");
      }
    }

    foreach (var action in actionsSnapshot)
    {
      // This check is outside the try, so cancellation between actions throws out of the method
      // with no result. Cancellation raised inside an action is caught below and recorded as a
      // failed step instead.
      cancellationToken.ThrowIfCancellationRequested();
      var actionStart = DateTimeOffset.UtcNow;
      try
      {
        await action.ExecuteAsync(controller, cancellationToken).ConfigureAwait(false);
        actionResults.Add(new PtzActionExecutionRecord(action.Identifier, action.DisplayName, true, null, actionStart, DateTimeOffset.UtcNow));
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        Logging.Error($"[PTZ Sequence] Action {action.DisplayName} failed: {ex}");
        actionResults.Add(new PtzActionExecutionRecord(action.Identifier, action.DisplayName, false, ex.ToString(), actionStart, DateTimeOffset.UtcNow));
        executionError = ex;
        // The first failure stops the run; later actions get no record, and Success is false.
        break;
      }
    }

    var completedAt = DateTimeOffset.UtcNow;
    return new SequenceExecutionResult(sequence.Identifier, sequence.Name, actionResults, startedAt, completedAt, executionError is null, executionError);
  }

  public async Task<SequenceExecutionResult> RunSequenceAsync(IActionSequence sequence, IPtzController controller, CancellationToken cancellationToken, string? homePresetToken = null)
  {
    if (sequence is null)
    {
      throw new ArgumentNullException(nameof(sequence));
    }

    if (controller is null)
    {
      throw new ArgumentNullException(nameof(controller));
    }

    using var movementLogScope = PtzMovementLogExecutionContext.BeginSequenceScope(sequence.Name);

    var startedAt = DateTimeOffset.UtcNow;
    var actionsSnapshot = CreateActionsSnapshot(sequence);
    var actionResults = new List<PtzActionExecutionRecord>(actionsSnapshot.Count);
    Exception? executionError = null;

    if (!string.IsNullOrWhiteSpace(homePresetToken))
    {
      try
      {
        Logging.Debug("[PTZ Sequence] Moving to home preset before sequence: " + homePresetToken);
        await controller.GoToPreset(homePresetToken!).ConfigureAwait(false);
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        Logging.Warning($"[PTZ Sequence] Failed to move to home preset before sequence: {ex}");
      }
    }

    foreach (var action in actionsSnapshot)
    {
      cancellationToken.ThrowIfCancellationRequested();
      var actionStart = DateTimeOffset.UtcNow;
      try
      {
        await action.ExecuteAsync(controller, cancellationToken).ConfigureAwait(false);
        actionResults.Add(new PtzActionExecutionRecord(action.Identifier, action.DisplayName, true, null, actionStart, DateTimeOffset.UtcNow));
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        Logging.Error($"[PTZ Sequence] Action {action.DisplayName} failed: {ex}");
        actionResults.Add(new PtzActionExecutionRecord(action.Identifier, action.DisplayName, false, ex.ToString(), actionStart, DateTimeOffset.UtcNow));
        executionError = ex;
        break;
      }
    }

    var completedAt = DateTimeOffset.UtcNow;
    return new SequenceExecutionResult(sequence.Identifier, sequence.Name, actionResults, startedAt, completedAt, executionError is null, executionError);
  }

  private static List<IPtzAction> CreateActionsSnapshot(IActionSequence sequence)
  {
    return sequence.Actions.ToList();
  }

  /// <summary>
  /// Uses no home preset and the scheduler's own Sequences.
  /// </summary>
  public Task<PtzSequenceSchedulerResult> TickAsync(DateTimeOffset evaluationInstant, IPtzController controller, CancellationToken cancellationToken)
  {
    return TickAsync(evaluationInstant, controller, cancellationToken, null);
  }

  public async Task<PtzSequenceSchedulerResult> TickAsync(DateTimeOffset evaluationInstant, IPtzController controller, CancellationToken cancellationToken, string? homePresetToken)
  {
    return await TickAsync(evaluationInstant, Sequences, controller, cancellationToken, homePresetToken).ConfigureAwait(false);
  }

  public async Task<PtzSequenceSchedulerResult> TickAsync(DateTimeOffset evaluationInstant, IEnumerable<IActionSequence> sequences, IPtzController controller, CancellationToken cancellationToken, string? homePresetToken)
  {

    if (sequences is null)
    {
      throw new ArgumentNullException(nameof(sequences));
    }

    if (controller is null)
    {
      throw new ArgumentNullException(nameof(controller));
    }

    var executed = new List<SequenceExecutionResult>();
    // The list is sorted into a copy so the loop sees a fixed order even if Sequences changes
    // during an await. Ties in SortOrder are broken by name with invariant-culture comparison.
    var sequencesSnapshot = sequences
      .OrderBy(s => s.SortOrder)
      .ThenBy(s => s.Name, StringComparer.InvariantCulture)
      .ToList();

    foreach (var sequence in sequencesSnapshot)
    {
      if (!sequence.IsEnabled)
      {
        continue;
      }

      if (sequence.Actions.Count == 0)
      {
        continue;
      }

      var state = GetOrCreateState(sequence.Identifier);
      // A null window means the trigger offers no window at this instant, so the sequence is
      // skipped.
      var window = RefreshWindow(sequence, state, evaluationInstant);
      if (window is null)
      {
        continue;
      }

      if (evaluationInstant < window.Value.Start)
      {
        continue;
      }

      if (state.HasExecutedInWindow)
      {
        continue;
      }

      try
      {
        // RunSequenceAsync records action failures itself, so this catch sees errors thrown
        // outside the action loop, such as cancellation before an action. Either way the window is
        // marked as run, so the sequence is not retried until a new window.
        var result = await RunSequenceAsync(sequence, controller, cancellationToken, homePresetToken).ConfigureAwait(false);
        executed.Add(result);
        state.HasExecutedInWindow = true;
        state.LastCompleted = result.CompletedAt;
      }
      catch (Exception ex)
      {
        Logging.Debug(ex);
        Logging.Error($"[PTZ Sequence] Scheduler execution failed for sequence {sequence.Name}: {ex}");
        var completedAt = DateTimeOffset.UtcNow;
        var failedResult = new SequenceExecutionResult(sequence.Identifier, sequence.Name, Array.Empty<PtzActionExecutionRecord>(), evaluationInstant, completedAt, false, ex);
        executed.Add(failedResult);
        state.HasExecutedInWindow = true;
        state.LastCompleted = failedResult.CompletedAt;
      }

      // Stops after the first sequence that was attempted, so at most one runs per tick; others
      // wait for later ticks.
      break;
    }

    // Cleanup uses the list passed in, so calling the overload with a different list drops state
    // for scheduler sequences not in it.
    CleanupStates(evaluationInstant, sequencesSnapshot);
    return new PtzSequenceSchedulerResult(evaluationInstant, executed);

  }

  private void OnSequencesChanged(object? sender, NotifyCollectionChangedEventArgs e)
  {
    RecalculateSortOrders();

    // Only Remove events drop state here; a Clear raises Reset without OldItems, and those states
    // stay until the next CleanupStates removes them.
    if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems is not null)
    {
      foreach (IActionSequence removed in e.OldItems)
      {
        _sequenceStates.Remove(removed.Identifier);
      }
    }
  }

  private SequenceRuntimeState GetOrCreateState(Guid identifier)
  {
    if (!_sequenceStates.TryGetValue(identifier, out var state))
    {
      state = new SequenceRuntimeState();
      _sequenceStates[identifier] = state;
    }

    return state;
  }

  private TriggerWindow? RefreshWindow(IActionSequence sequence, SequenceRuntimeState state, DateTimeOffset instant)
  {
    // Example: for a window from 10:00 to 10:05, a tick at 10:05 finds it expired, clears the run
    // flag and asks the trigger for the next window, passing the previous one.
    if (IsWindowExpired(state.CurrentWindow, instant))
    {
      state.HasExecutedInWindow = false;
    }

    if (state.CurrentWindow is null || IsWindowExpired(state.CurrentWindow, instant))
    {
      state.CurrentWindow = sequence.Trigger.GetNextWindow(instant, state.CurrentWindow);
      state.HasExecutedInWindow = false;
    }

    return state.CurrentWindow;
  }

  private void CleanupStates(DateTimeOffset instant, IReadOnlyCollection<IActionSequence> activeSequences)
  {
    var activeSequenceIdentifiers = activeSequences.Select(s => s.Identifier).ToHashSet();
    foreach (var id in _sequenceStates.Keys.Where(id => !activeSequenceIdentifiers.Contains(id)).ToList())
    {
      _sequenceStates.Remove(id);
    }

    foreach (var kvp in _sequenceStates)
    {
      var state = kvp.Value;
      if (IsWindowExpired(state.CurrentWindow, instant))
      {
        state.CurrentWindow = null;
        state.HasExecutedInWindow = false;
      }
    }
  }

  private static bool IsWindowExpired(TriggerWindow? window, DateTimeOffset instant)
  {
    // A window without End never expires, so the sequence runs once in it; End is exclusive, so an
    // instant equal to End counts as expired.
    return window is { End: { } end } && instant >= end;
  }

  private int GetNextSortOrder()
  {
    if (Sequences.Count == 0)
    {
      return 0;
    }

    return Sequences.Max(s => s.SortOrder) + 1;
  }

  private void RecalculateSortOrders()
  {
    // Overwrites every SortOrder with its position, giving 0..n-1 in list order.
    foreach (var (sequence, index) in Sequences.Select((sequence, index) => (sequence, index)).ToList())
    {
      sequence.SortOrder = index;
    }
  }

  /// <summary>
  /// Per-sequence scheduling state, held only in the scheduler's dictionary.
  /// </summary>
  private sealed class SequenceRuntimeState
  {
    public TriggerWindow? CurrentWindow { get; set; }

    public bool HasExecutedInWindow { get; set; }

    public DateTimeOffset? LastCompleted { get; set; }
  }
}
