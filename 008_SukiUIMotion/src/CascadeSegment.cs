using System;
using System.Collections.Generic;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>
/// Fans a step's ordinary actions out across a runtime collection — one item's worth per
/// item, in order, from one step.
/// </summary>
/// <remarks>
/// The items are collected on the first frame (or on completion), each item's actions are
/// delayed by an initial delay plus a stagger per index, and the cascade is done once every
/// item is done.
/// </remarks>
internal sealed class CascadeSegment : Segment
{
    private readonly CascadeDef _def;
    private readonly MotionContext _ctx;
    private readonly List<Segment> _items = new();

    private bool _collected;

    /// <summary>
    /// No track of its own, so it never waits at a barrier. Only its items own tracks.
    /// </summary>
    public CascadeSegment(Run run, CascadeDef def, MotionContext ctx) : base(run, null)
    {
        _def = def;
        _ctx = ctx;
    }

    /// <summary>
    /// Not done until a frame has collected and advanced the items.
    /// </summary>
    public override void Begin(TimeSpan now, double[] seedVelocity) => Done = false;

    public override void Advance(TimeSpan now)
    {
        if (!_collected) Collect(now);

        var finished = true;
        foreach (var segment in _items)
        {
            if (segment.Done) continue;
            segment.Advance(now);
            if (!segment.Done) finished = false;
        }

        // With no items collected, this is true on the first frame.
        Done = finished;
    }

    public override void Complete()
    {
        // The items may not have been collected yet; collect them so each lands at its own target.
        if (!_collected) Collect(SukiTicker.Now);

        foreach (var segment in _items)
        {
            if (!segment.Done) segment.Complete();
        }

        Done = true;
    }

    public override void OnInterrupted()
    {
        // Without CompleteIfInterrupted, the items stay wherever the interruption left them.
        if (!_def.CompleteIfInterrupted) return;
        foreach (var segment in _items)
        {
            if (!segment.Done) segment.Complete();
        }
    }

    public override void Release()
    {
        // The cascade owns no track, so releasing means releasing each item's.
        foreach (var segment in _items) segment.Release();
    }

    private void Collect(TimeSpan now)
    {
        _collected = true;

        // Copied once, so the count and the indexes stay fixed for the stagger.
        var items = new List<Visual>(_def.Items(_ctx));
        var count = items.Count;
        // With no items, or with as many items as FewerThan's limit or more, nothing animates. For
        // example, a limit of 10 with 10 items is skipped.
        if (count == 0 || _def.FewerThan is { } limit && count >= limit(_ctx)) return;

        var initialDelay = _def.InitialDelay(_ctx);
        var stagger = _def.Stagger(_ctx, count);

        for (var i = 0; i < count; i++)
        {
            foreach (var action in _def.Item.Actions)
            {
                // Each item's segment is created and begun right away, owned by this Run.
                var made = action.Create(Run, _ctx, items[i], initialDelay + stagger * i);
                _items.Add(made);

                // Begun at once, claiming the item's track and interrupting any other Run that
                // held it.
                Run.BeginOwned(made, now);
                // An instant Run lands each item on its target right away.
                if (Run.IsInstant) made.Complete();
            }
        }
    }
}
