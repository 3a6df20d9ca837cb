/*
 * Moves one property of one visual from the value it reads at Begin toward a target from the
 * definition. Each frame it either steps a spring integrator or interpolates over a fixed duration
 * with an easing. Values are split into double arrays for the current, start and target values,
 * and Join turns them back into a value when writing. Velocity is kept on the shared Track, so a
 * segment that takes the track over can start from it. PoseFrom may run before Begin, then Advance
 * runs each frame until Done, or Complete snaps to the target.
 */
using System;
using Avalonia;
using Avalonia.Animation.Easings;

namespace SukiUI.Motion;

/// <summary>
/// Animates one property of a target from its current value to a target expression, either
/// with a spring or over a fixed duration with an easing.
/// </summary>
internal sealed class AnimateSegment<T> : Segment
{
    /// <summary>
    /// The easing used in duration mode when the definition gives no Easing expression.
    /// </summary>
    private static readonly Easing Linear = new LinearEasing();

    private readonly AnimateDef<T> _def;
    private readonly MotionContext _ctx;
    private readonly Visual _target;
    private readonly MotionValue<T> _value;
    private readonly TimeSpan _extraDelay;
    private readonly bool _isSpring;

    // Scratch, one slot per scalar the value flattens to — a 3-D scale is 3 doubles.
    private readonly double[] _x;
    private double[] _from;
    private double[] _to;
    private double[]? _overrideTo;    // re-route target that arrived before Begin
    private Easing _easing = Linear;

    private Spring _spring;
    private TimeSpan _start;
    private TimeSpan _last;
    private TimeSpan _delay;
    private TimeSpan _duration;
    private bool _begun;

    public AnimateSegment(Run run, Track track, AnimateDef<T> def, MotionContext ctx, Visual target, TimeSpan extraDelay)
        : base(run, track)
    {
        _def = def;
        _ctx = ctx;
        _target = target;
        _value = def.Property.Value;
        _extraDelay = extraDelay;
        // Spring mode is chosen purely by the absence of a Duration expression.
        _isSpring = def.Duration == null;

        var n = _value.Components;
        _x = new double[n];
        _from = new double[n];
        _to = new double[n];
    }

    public override bool MustFinish => _def.MustFinish;

    public override bool Retargets => _def.Retarget;

    public override bool IsSpring => _isSpring;

    private double[] Velocity => Track!.Velocity;

    /// <summary>
    /// Evaluates the To expression against this segment's own context, so a segment retargeting
    /// another supplies a target computed from its own context.
    /// </summary>
    internal double[] ResolveTo()
    {
        var to = new double[_value.Components];
        _value.Split(_def.To(_ctx), to);
        return to;
    }

    public override void RetargetTo(Segment incoming)
    {
        if (incoming is not AnimateSegment<T> incomingAnimate) return;

        var to = incomingAnimate.ResolveTo();
        // Before Begin the target is parked in _overrideTo, because Begin would otherwise
        // overwrite _to with this segment's original target.
        if (_begun) _to = to;
        else _overrideTo = to;
    }

    public override void PoseFrom()
    {
        if (_def.From == null) return;

        var from = new double[_value.Components];
        _value.Split(_def.From(_ctx), from);

        // The current value is read so the start value is written only when it differs.
        _value.Split(_def.Property.Read(_target), _x);
        if (!SameAs(from, _x)) _def.Property.Write(_target, _value.Join(from));
    }

    public override void Begin(TimeSpan now, double[] seedVelocity)
    {
        _begun = true;
        _start = now;
        // With a Delay of 100 ms and an extra delay of 50 ms, nothing moves until start + 150 ms.
        // _last begins at that moment, so the first spring step does not count the delay as
        // elapsed time.
        _delay = (_def.Delay?.Invoke(_ctx) ?? TimeSpan.Zero) + _extraDelay;
        _last = now + _delay;

        _value.Split(_def.Property.Read(_target), _x);
        Array.Copy(_x, _from, _x.Length);
        // A re-route may have landed before Begin.
        _to = _overrideTo ?? ResolveTo();

        if (_isSpring)
        {
            _spring = _def.Spring?.Invoke(_ctx) ?? Spring.Smooth;
            if (!_spring.IsValid)
            {
                throw new InvalidOperationException(
                    $"Animate({_def.Property.Name}): default(Spring) never settles — use new Spring(omega, decay) or a preset.");
            }

            // Seed the integrator: velocity handed over by whatever this interrupted, plus
            // any AddVelocity the definition adds.
            var v = Velocity;
            if (seedVelocity != null) Array.Copy(seedVelocity, v, v.Length);
            else Array.Clear(v);

            if (_def.AddVelocity is { } addExpr)
            {
                var add = new double[v.Length];
                _value.Split(addExpr(_ctx), add);
                for (var i = 0; i < v.Length; i++) v[i] += add[i];
            }
        }
        else
        {
            _duration = _def.Duration!(_ctx);
            _easing = _def.Easing?.Invoke(_ctx) ?? Linear;
            // Duration mode keeps no velocity, so the track reports zero to a segment that takes
            // it over later.
            Array.Clear(Velocity);
        }

        // Already at the target and at rest: nothing to do, so the Run need not wait on a frame.
        Done = SameAs(_x, _to) && Array.TrueForAll(Velocity, v => v == 0);
    }

    public override void Advance(TimeSpan now)
    {
        if (now < _start + _delay) return;

        if (!_isSpring)
        {
            // For example, with a 200 ms duration, 50 ms past the delay gives progress 0.25.
            // Progress is clamped at 1, and a zero or negative duration jumps straight to 1.
            var effective = _duration <= TimeSpan.Zero
                ? 1d
                : Math.Min((now - _start - _delay).TotalMilliseconds / _duration.TotalMilliseconds, 1);
            var eased = _easing.Ease(effective);

            for (var i = 0; i < _x.Length; i++)
            {
                _x[i] = Integrator.Lerp(_from[i], _to[i], eased);
            }

            Write();
            if (effective >= 1) Done = true;
            return;
        }

        // A 200 ms frame gap is integrated as a single 0.05 s step, which keeps a stalled frame
        // from producing one huge jump.
        var dt = Math.Min((now - _last).TotalSeconds, 0.05);
        _last = now;

        var v = Velocity;
        var settled = true;
        for (var i = 0; i < _x.Length; i++)
        {
            Integrator.Step(ref _x[i], ref v[i], _to[i], dt, in _spring);
            // Settled only when both position and velocity are close to rest.
            if (Math.Abs(_x[i] - _to[i]) >= 0.0005 || Math.Abs(v[i]) >= 0.02) settled = false;
        }

        if (settled)
        {
            // On settling, the value snaps exactly to the target, so the final write carries no
            // leftover integrator error.
            Array.Copy(_to, _x, _x.Length);
            Array.Clear(v);
            Done = true;
        }

        Write();
    }

    public override void Complete()
    {
        // Complete before Begin still needs a target, using a pending retarget first if there is
        // one.
        if (!_begun) _to = _overrideTo ?? ResolveTo();
        Array.Copy(_to, _x, _x.Length);
        Array.Clear(Velocity);
        Write();
        Done = true;
    }

    private void Write() => _def.Property.Write(_target, _value.Join(_x));

    /// <summary>
    /// Compares exactly and over the length of a.
    /// </summary>
    private static bool SameAs(double[] a, double[] b)
    {
        for (var i = 0; i < a.Length; i++)
        {
            if (a[i] != b[i]) return false;
        }

        return true;
    }
}
