using System;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>
/// Writes a property every frame as an expression over other properties, and keeps going
/// for as long as any of the properties it reads is still in motion.
/// </summary>
/// <remarks>
/// The expression is evaluated every frame, and the last evaluation is the one that stands.
/// </remarks>
internal sealed class DriveSegment : Segment
{
    private readonly DriveDef _def;
    private readonly MotionContext _ctx;
    private readonly Visual _target;
    private readonly Track[] _sources;

    public DriveSegment(Run run, Track track, DriveDef def, MotionContext ctx, Visual target, Track[] sources)
        : base(run, track)
    {
        _def = def;
        _target = target;
        _sources = sources;

        // The drive gets its own context, bound to the source tracks it reads.
        _ctx = def.CreateContext(ctx);
        ((IDriveSources)_ctx).Bind(sources);
    }

    public override bool IsDrive => true;

    public override void Begin(TimeSpan now, double[] seedVelocity)
    {
        // The driven track reports no velocity, so a spring that later takes it over starts from
        // rest.
        Array.Clear(Track!.Velocity);
        // A Drive always writes at least once before it can finish.
        Done = false;
    }

    public override void Advance(TimeSpan now)
    {
        // Write first, then finish once none of the sources is moving.
        _def.Property.Write(_target, _def.With(_ctx));

        // Done only in a frame where every source is at rest, after that frame's write. A source
        // with no active segment counts as at rest, so an idle set of sources finishes after one
        // write.
        foreach (var source in _sources)
        {
            if (source.IsMoving) return;
        }

        Done = true;
    }

    public override void Complete()
    {
        // One last write, made after the Animates have landed, so it reads their final values.
        _def.Property.Write(_target, _def.With(_ctx));
        Done = true;
    }
}
