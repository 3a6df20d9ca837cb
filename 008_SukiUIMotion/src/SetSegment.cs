using System;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>
/// The non-animated set — a snap to the final value.
/// </summary>
/// <remarks>
/// Unlike <see cref="AnimateSegment{T}"/> this has no <c>PoseFrom</c> and never waits at a
/// barrier.
/// </remarks>
internal sealed class SetSegment<T> : Segment
{
    private readonly SetDef<T> _def;
    private readonly MotionContext _ctx;
    private readonly Visual _target;

    public SetSegment(Run run, Track track, SetDef<T> def, MotionContext ctx, Visual target)
        : base(run, track)
    {
        _def = def;
        _ctx = ctx;
        _target = target;
    }

    /// <summary>
    /// Never parked behind a MustFinish segment. A set claims its track at once and interrupts the
    /// owner.
    /// </summary>
    public override bool CanWait => false;

    // Nothing to interpolate: a set completes as soon as it begins.
    public override void Begin(TimeSpan now, double[] seedVelocity) => Complete();

    public override void Complete()
    {
        _def.Property.Write(_target, _def.To(_ctx));
        // The snap leaves the track at rest, so a later spring starts with no velocity.
        Array.Clear(Track!.Velocity);
        Done = true;
    }
}
