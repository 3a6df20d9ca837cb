using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;

namespace SukiUI.Motion;

/// <summary>
/// One playing instance of a definition, stepping through its steps in order.
/// </summary>
/// <remarks>
/// The state of the sequence and the segments of the current step live here, so a step is a
/// row in a table rather than a copy of the whole sequence.
/// </remarks>
internal sealed class Run
{
    private readonly ReactionDef _def;
    private readonly MotionContext _ctx;
    private readonly Visual _clock;
    private Action? _beforeStart;           // taken once, at the first step
    private readonly Action? _onCompleted;

    /// <summary>
    /// Continuations are asynchronous, so code awaiting Completion never runs inside TrySetResult,
    /// halfway through Interrupt or Finish.
    /// </summary>
    private readonly TaskCompletionSource<bool> _completion = new(TaskCreationOptions.RunContinuationsAsynchronously);

    private List<Segment>? _current;        // the step on screen — everything it took, even if it has finished
    private List<Segment>? _pending;        // the step waiting at a barrier
    private List<Track>? _waitingOn;
    private IDisposable? _subscription;
    private int _step;
    private bool _instant;

    private Run(ReactionDef def, MotionContext ctx, Visual clock, Action? beforeStart, Action? onCompleted)
    {
        _def = def;
        _ctx = ctx;
        _clock = clock;
        _beforeStart = beforeStart;
        _onCompleted = onCompleted;
    }

    public RunState State { get; private set; }
    public ReactionDef Definition => _def;
    public Task<bool> Completion => _completion.Task;

    public bool IsAlive => State is RunState.Running or RunState.Waiting;

    /// <summary>
    /// The first step starts at once, so the Run may already be waiting or completed when this
    /// returns.
    /// </summary>
    public static Run Play(ReactionDef def, MotionContext ctx, Visual clock, Action? beforeStart = null, Action? onCompleted = null)
    {
        var run = new Run(def, ctx, clock, beforeStart, onCompleted);
        run.StartStep(SukiTicker.Now, null);
        return run;
    }

    /// <summary>
    /// handedOff holds tracks whose MustFinish segment just finished in favour of this Run. Those
    /// are not posed from a start value, so motion carries on from where the finished segment left
    /// it.
    /// </summary>
    private void StartStep(TimeSpan now, HashSet<Track>? handedOff)
    {
        while (State == RunState.Running)
        {
            // A control that is not in a visual tree yet gets no frames, so its steps are completed at once.
            _instant |= TopLevel.GetTopLevel(_clock) == null;

            // A step parked at a barrier is reused, not recreated, so segments already folded by
            // re-targets keep their state. Once _instant is set it stays set for the rest of the
            // Run.
            var segments = _pending ?? Create(_def.Steps[_step]);
            _pending = null;

            // Hold this whole step before anything in it takes effect. Resume() runs it later.
            if (!_instant && WaitBehindMustFinish(segments)) return;

            // 0a. A re-targeting segment folds into a spring of another Run still moving on the same track.
            foreach (var incoming in segments)
            {
                // Only a spring that is still moving can absorb a re-target. A timed or finished
                // owner is claimed normally below.
                if (!incoming.Consumed && incoming.Retargets && incoming.Track?.Active is { } owner
                    && owner.Run != this && owner.IsSpring && !owner.Done)
                {
                    owner.RetargetTo(incoming);
                    incoming.Consume();
                }
            }

            // 0b. Pose anything with no owner before any seeds are read — except tracks handed
            //     over by the Run this one resumed from.
            foreach (var posing in segments)
            {
                if (!posing.Consumed && posing.Track is { Active: null } t && handedOff?.Contains(t) != true)
                {
                    posing.PoseFrom();
                }
            }

            // 0c. Seeds: tracks owned by another Run hand over their velocity. Each clones its own.
            var seeds = new double[segments.Count][];
            for (var i = 0; i < segments.Count; i++)
            {
                if (!segments[i].Consumed && segments[i].Track is { } t && t.Active is { } owner && owner.Run != this)
                {
                    // Cloned here because the start hook and the interrupts below can clear the
                    // track's velocity before Begin copies the seed in.
                    seeds[i] = (double[])t.Velocity.Clone();
                }
            }

            // The start hook runs once, after the seeds are read and before anything is claimed.
            var startHook = _beforeStart;
            if (startHook != null)
            {
                _beforeStart = null;
                startHook();
            }

            // 1. Claim: interrupt any other Run that owns or waits on one of these tracks.
            //    A Run parked on one of them loses its place too, so the newest claim wins. Parked
            //    Runs go first, so interrupting an owner resumes none of them.
            foreach (var segment in segments)
            {
                if (!segment.Consumed && segment.Track?.Waiting is { } parked && !ReferenceEquals(parked, this))
                {
                    parked.Interrupt();
                }
            }

            foreach (var segment in segments)
            {
                if (segment.Consumed) continue;
                var track = segment.Track;
                if (track == null) continue;
                if (track.Active is { Run: { } previous } && !ReferenceEquals(previous, this))
                {
                    previous.Interrupt();
                }
            }

            _current = new List<Segment>(segments.Count);

            // 2. Begin in two passes: Animates first, then Drives, which read the Animates' tracks.
            for (var pass = 0; pass < 2; pass++)
            {
                for (var i = 0; i < segments.Count; i++)
                {
                    var segment = segments[i];
                    if (segment.Consumed || segment.IsDrive != (pass == 1)) continue;

                    var track = segment.Track;
                    // Set even if Begin marks the segment done at once. ReleaseCurrent gives it
                    // back.
                    if (track != null) track.Active = segment;

                    segment.Begin(now, seeds[i]);
                    _current.Add(segment);
                }
            }

            // An instant Run lands every segment on its target in this same call.
            if (_instant && State == RunState.Running) CompleteCurrent();
            if (State != RunState.Running || _current == null) return;
            // The whole step can be done already (sets, callbacks, segments already at their
            // target). The loop then moves to the next step without waiting for a frame.
            if (_current.TrueForAll(segment => segment.Done))
            {
                ReleaseCurrent();
                if (++_step >= _def.Steps.Count)
                {
                    Finish();
                    return;
                }

                handedOff = null;   // the handoff only applies to the first step started here
                continue;
            }

            // Subscribed once and kept across steps. It is dropped when the Run waits, finishes or
            // is interrupted.
            EnsureSubscribed();
            return;
        }
    }

    /// <summary>
    /// Does a <c>MustFinish</c> segment of another Run, from a different definition, still own a
    /// track this step needs? If so the step is parked until that segment finishes, unless a
    /// re-targeting segment can be folded into the Run already waiting there.
    /// </summary>
    private bool WaitBehindMustFinish(List<Segment> segments)
    {
        List<Track>? waitOn = null;

        foreach (var segment in segments)
        {
            if (segment.Consumed || !segment.CanWait) continue;
            var track = segment.Track;
            if (track == null) continue;
            // Skipped when no one else owns the track, the owner need not finish or has finished,
            // or the owner plays this same definition. A replay of one definition takes over
            // rather than queuing behind itself.
            if (track.Active is not { Run: var owner } active
                || ReferenceEquals(owner, this)
                || !active.MustFinish || active.Done
                || ReferenceEquals(owner.Definition, _def)) continue;

            if (segment.Retargets && track.Waiting is { } parked
                && !ReferenceEquals(parked, this) && parked.RetargetPending(track, segment))
            {
                // Folded into the Run already waiting on this track.
                segment.Consume();
                continue;
            }

            (waitOn ??= new List<Track>()).Add(track);
        }

        if (waitOn == null) return false;

        // The created segments are kept, so Resume continues this step with any re-targets already
        // folded in.
        _pending = segments;
        foreach (var track in waitOn)
        {
            // One waiter per track: an earlier waiter is interrupted.
            if (track.Waiting is { } prev && !ReferenceEquals(prev, this)) prev.Interrupt();
            track.Waiting = this;
        }
        _waitingOn = waitOn;
        State = RunState.Waiting;

        // No frames while parked. Only the owner's OnFrame moves a waiter on, by calling Resume.
        _subscription?.Dispose();
        _subscription = null;
        return true;
    }

    /// <summary>
    /// Fold an incoming re-target into this Run's pending step, if that step holds a spring on
    /// the same track.
    /// </summary>
    private bool RetargetPending(Track track, Segment incoming)
    {
        if (_pending == null) return false;

        foreach (var pending in _pending)
        {
            if (ReferenceEquals(pending.Track, track) && pending.IsSpring && !pending.Consumed)
            {
                pending.RetargetTo(incoming);
                return true;
            }
        }

        return false;
    }

    private void Resume(TimeSpan now, HashSet<Track>? handedOff)
    {
        // A Run interrupted while parked stays interrupted.
        if (State != RunState.Waiting) return;
        ClearWaiting();
        State = RunState.Running;
        StartStep(now, handedOff);
    }

    private void EnsureSubscribed()
    {
        if (_subscription != null) return;
        _subscription = SukiTicker.Subscribe(_clock, OnFrame);
        // Requests a render so the first frame arrives without waiting for some other
        // invalidation.
        _clock.InvalidateVisual();
    }

    private void OnFrame(TimeSpan now)
    {
        if (State != RunState.Running || _current == null) return;

        // Animates first, Drives after, because a Drive reads the Animates' tracks.
        var notify = (List<(Run Run, Track Track)>?)null;

        foreach (var segment in _current)
        {
            if (segment.IsDrive || segment.Done) continue;
            segment.Advance(now);
            // Only a MustFinish segment that finished in this frame can release a waiter.
            if (!segment.Done || !segment.MustFinish) continue;

            // The waiter that needs to hear about this — read before anything gives the track up.
            if (segment.Track is { Waiting: { } parked } && !ReferenceEquals(parked, this))
            {
                (notify ??= new List<(Run, Track)>()).Add((parked, segment.Track!));
            }
        }

        foreach (var segment in _current)
        {
            if (segment.IsDrive && !segment.Done) segment.Advance(now);
        }

        // If this Run was stopped during the passes above, nothing more is done.
        if (State != RunState.Running || _current == null) return;

        if (notify != null)
        {
            // Gather every finished track first, so each resumed waiter knows all the tracks
            // handed over in this frame.
            var handed = new HashSet<Track>();
            foreach (var (_, track) in notify) handed.Add(track);

            // Handing over ends this Run. It is interrupted, its completion resolves to false and
            // its later steps never play.
            Interrupt(handed);
            // Each waiter resumes in this same frame and skips posing the handed tracks.
            foreach (var (waiter, _) in notify) waiter.Resume(now, handed);
            return;
        }

        if (!_current.TrueForAll(segment => segment.Done)) return;

        ReleaseCurrent();

        if (++_step >= _def.Steps.Count)
        {
            Finish();
        }
        else
        {
            StartStep(now, null);
        }
    }

    /// <summary>
    /// Stop now, at wherever the pieces are. The completion resolves to <c>false</c>.
    /// </summary>
    public void Interrupt() => Interrupt(null);

    /// <summary>
    /// handedOff is passed on to the waiters resumed here, as OnFrame passes it to its own.
    /// </summary>
    private void Interrupt(HashSet<Track>? handedOff)
    {
        // Repeated calls, and calls after completion, do nothing.
        if (!IsAlive) return;

        State = RunState.Interrupted;
        _subscription?.Dispose();
        _subscription = null;

        List<Run>? released = null;
        if (_current != null)
        {
            foreach (var segment in _current)
            {
                // A waiter behind an unfinished MustFinish segment is resumed once the track is given up.
                if (segment.MustFinish && !segment.Done && segment.Track is { Waiting: { } waiting }
                    && !ReferenceEquals(waiting, this))
                {
                    (released ??= new List<Run>()).Add(waiting);
                }

                // OnInterrupted comes before Release, so a cascade can still complete its items
                // while they hold their tracks.
                segment.OnInterrupted();
                segment.Release();
            }
            _current = null;
        }

        _pending = null;
        ClearWaiting();
        _completion.TrySetResult(false);

        if (released != null)
        {
            foreach (var waiter in released) waiter.Resume(SukiTicker.Now, handedOff);
        }
    }

    private void Finish()
    {
        // The completion callback runs before the completion task resolves.
        State = RunState.Completed;
        _subscription?.Dispose();
        _subscription = null;
        _onCompleted?.Invoke();
        _completion.TrySetResult(true);
    }

    private void CompleteCurrent()
    {
        // Animates first, so a Drive behind them reads their final values.
        foreach (var segment in _current!)
        {
            if (!segment.IsDrive && !segment.Done) segment.Complete();
        }

        foreach (var segment in _current)
        {
            if (segment.IsDrive && !segment.Done) segment.Complete();
        }
    }

    private void ReleaseCurrent()
    {
        if (_current == null) return;
        foreach (var segment in _current) segment.Release();
        _current = null;
    }

    private void ClearWaiting()
    {
        if (_waitingOn == null) return;
        // Only where this Run is still the registered waiter.
        foreach (var track in _waitingOn)
        {
            if (ReferenceEquals(track.Waiting, this)) track.Waiting = null;
        }
        _waitingOn = null;
    }

    private List<Segment> Create(StepDef step)
    {
        var segments = new List<Segment>(step.Actions.Count);
        foreach (var action in step.Actions)
        {
            // Null and zero are the item visual and extra delay that only a cascade supplies.
            segments.Add(action.Create(this, _ctx, null, TimeSpan.Zero));
        }
        return segments;
    }

    /// <summary>
    /// Claim a track for a segment made outside Create() — a cascade item — and begin it.
    /// </summary>
    internal void BeginOwned(Segment segment, TimeSpan now)
    {
        // Poses when the track is free, otherwise takes over the velocity of the other Run.
        double[]? seed = null;
        if (segment.Track is { } track)
        {
            // The same pose-or-seed rule as StartStep, for one segment and with no handed-off
            // tracks.
            if (track.Active == null) segment.PoseFrom();
            else if (!ReferenceEquals(track.Active.Run, this)) seed = (double[])track.Velocity.Clone();

            // A Run parked on the track goes first, as in StartStep, so the owner's interrupt does
            // not resume it onto the track taken here.
            if (track.Waiting is { } parked && !ReferenceEquals(parked, this)) parked.Interrupt();
            if (track.Active is { Run: { } previous } && !ReferenceEquals(previous, this))
            {
                previous.Interrupt();
            }

            track.Active = segment;
        }

        segment.Begin(now, seed);
    }

    /// <summary>
    /// Whether this Run completes its steps at once instead of animating them.
    /// </summary>
    internal bool IsInstant => _instant;

    /// <summary>
    /// Interrupt every Run that currently holds or waits on one of <paramref name="target"/>'s tracks.
    /// </summary>
    internal static void StopAll(Visual target)
    {
        // Parked Runs go first, so interrupting an owner resumes none of them.
        foreach (var track in Track.On(target))
        {
            track.Waiting?.Interrupt();
        }

        // A set, so a Run that holds several of these tracks is interrupted once.
        var runs = new HashSet<Run>();
        foreach (var track in Track.On(target))
        {
            if (track.Active is { Run: { } run }) runs.Add(run);
        }

        foreach (var run in runs)
        {
            run.Interrupt();
        }
    }
}
