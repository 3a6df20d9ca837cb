using System;

namespace SukiUI.Motion;

/// <summary>
/// A callback that happens between the animated steps the way it is written — after the
/// thing before it has finished, before the thing after it begins.
/// </summary>
/// <remarks>
/// The callback runs at most once.
/// </remarks>
internal sealed class DoSegment : Segment
{
    private readonly DoDef _def;
    private readonly MotionContext _ctx;

    public DoSegment(Run run, DoDef def, MotionContext ctx) : base(run, null)
    {
        _def = def;
        _ctx = ctx;
    }

    /// <summary>
    /// Runs when its step begins, which is after the previous step has finished.
    /// </summary>
    public override void Begin(TimeSpan now, double[] seedVelocity) => Complete();

    public override void Complete()
    {
        // Done is set before the callback, so a repeated or re-entrant Complete cannot run it
        // twice.
        if (Done) return;
        Done = true;
        _def.Action(_ctx);
    }
}
