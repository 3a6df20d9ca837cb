using System;
using Avalonia.Animation.Easings;

namespace SukiUI.Motion;

/// <summary>
/// Elastic in-ease: the value oscillates around its start with growing amplitude and then
/// runs to its target.
/// </summary>
public class SukiEaseElasticIn : Easing
{
    /// <summary>Oscillation frequency. Higher = more bounces in the same travel distance.</summary>
    public double Frequency { get; set; } = 25;

    /// <summary>Amplitude decay. Higher = the bounces settle sooner.</summary>
    public double Damping { get; set; } = 10;

    public override double Ease(double progress)
    {
        // Outside 0..1 the curve is clamped, so the formula below only ever sees a remaining
        // progress strictly between 0 and 1.
        if (progress <= 0) return 0;
        if (progress >= 1) return 1;

        // The mirror of a damped elastic out-ease, evaluated on the remaining progress.
        // It is normalised against the out-ease's own value at its end, so the curve starts
        // exactly at 0 and ends exactly at 1.
        double remaining = 1 - progress;
        double raw = 1 - Math.Exp(-Damping * remaining) * Math.Cos(Frequency * remaining);
        double end = 1 - Math.Exp(-Damping) * Math.Cos(Frequency);
        // At progress 0, raw equals end and the result is 0; as progress nears 1, raw nears 0 and
        // the result nears 1. An end of about zero falls back to plain linear progress instead of
        // dividing by it.
        return Math.Abs(end) < 1e-10 ? progress : 1 - raw / end;
    }
}
