using System;

namespace SukiUI.Motion;

/// <summary>The numeric steps shared by the segments: linear blends and the exact spring step.</summary>
internal static class Integrator
{
    public static double Lerp(double from, double to, double t) => from + (to - from) * t;

    /// <summary>
    /// Moves <paramref name="x"/> and <paramref name="v"/> <paramref name="dt"/> seconds along the
    /// spring's closed-form solution around <paramref name="to"/>, so any step length stays stable.
    /// </summary>
    public static void Step(ref double x, ref double v, double to, double dt, in Spring spring)
    {
        if (dt <= 0) return;

        var w = spring.Omega;
        var d = spring.Decay;
        var y = x - to;
        var e = Math.Exp(-d * dt);

        if (Math.Abs(d - w) < 1e-9)
        {
            // Critically damped: y = e^(-dt)(y0 + (v0 + d·y0)t).
            var c = v + d * y;
            x = to + e * (y + c * dt);
            v = e * (v - d * c * dt);
        }
        else if (d < w)
        {
            // Underdamped: an oscillation at wd inside the decaying envelope.
            var wd = Math.Sqrt(w * w - d * d);
            var b = (v + d * y) / wd;
            var cos = Math.Cos(wd * dt);
            var sin = Math.Sin(wd * dt);
            x = to + e * (y * cos + b * sin);
            v = e * ((b * wd - d * y) * cos - (y * wd + d * b) * sin);
        }
        else
        {
            // Overdamped: the sum of two decaying exponentials.
            var s = Math.Sqrt(d * d - w * w);
            var r1 = -d + s;
            var r2 = -d - s;
            var c1 = (v - r2 * y) / (r1 - r2);
            var c2 = y - c1;
            var e1 = Math.Exp(r1 * dt);
            var e2 = Math.Exp(r2 * dt);
            x = to + c1 * e1 + c2 * e2;
            v = r1 * c1 * e1 + r2 * c2 * e2;
        }
    }
}
