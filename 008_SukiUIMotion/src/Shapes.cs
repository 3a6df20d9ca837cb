using System;

namespace SukiUI.Motion;

/// <summary>Named curve shapes.</summary>
/// <remarks>All functions take t in [0,1] and return the eased value. They are pure: nothing holds state between calls.</remarks>
internal static class Shapes
{
	private const double C1 = 1.70158;        // Robert Penner's Back overshoot
	private const double C2 = 2.5949095;
	private const double C3 = 2.70158;
	private const double C4 = 2 * Math.PI / 3;
	private const double C5 = 2 * Math.PI / 4.5;

	private const double SettledWithin = 0.002;

	/// <summary>A cubic bezier easing: x1,y1 and x2,y2 are the control points as in CSS; a y beyond [0,1] overshoots.</summary>
	public static Func<double, double> Bezier(double x1, double y1, double x2, double y2) => t =>
	{
		var lo = 0.0;
		var hi = 1.0;
		var s = t;
		// Bisection on the bezier parameter: 48 halvings bring the interval to about 2^-48. This
		// keeps x monotone only while x1 and x2 stay within [0,1].
		for (var i = 0; i < 48; i++)
		{
			var x = BezierCoordinate(s, x1, x2);
			// Stop once x is within 1e-12 of t; otherwise the loop ends after 48 rounds with the
			// last midpoint.
			if (Math.Abs(x - t) < 1e-12) break;
			if (x < t) lo = s; else hi = s;
			s = 0.5 * (lo + hi);
		}
		return BezierCoordinate(s, y1, y2);
	};

	//  -------------- Robert Penner's equations ------------- //

	public static Func<double, double> Out(Func<double, double> ease) => t => 1 - ease(1 - t);

	/// <remarks>Runs the given In curve on the first half and its mirror on the second.</remarks>
	public static Func<double, double> InOut(Func<double, double> ease) => t => t < 0.5 ? ease(2 * t) / 2 : 1 - ease(2 - 2 * t) / 2;

	/// <summary>Sine In; <see cref="Out"/> or <see cref="InOut"/> give the other forms.</summary>
	public static double SineIn(double t) => 1 - Math.Cos(t * Math.PI / 2);

	/// <summary>Quad In; <see cref="Out"/> or <see cref="InOut"/> give the other forms.</summary>
	public static double QuadIn(double t) => t * t;

	/// <summary>Cubic In; <see cref="Out"/> or <see cref="InOut"/> give the other forms.</summary>
	public static double CubicIn(double t) => t * t * t;

	/// <summary>Quart In; <see cref="Out"/> or <see cref="InOut"/> give the other forms.</summary>
	public static double QuartIn(double t) => t * t * t * t;

	/// <summary>Quint In; <see cref="Out"/> or <see cref="InOut"/> give the other forms.</summary>
	public static double QuintIn(double t) => t * t * t * t * t;

	/// <summary>Expo In; <see cref="Out"/> or <see cref="InOut"/> give the other forms.</summary>
	public static double ExpoIn(double t) => Math.Pow(2, 10 * t - 10);

	/// <summary>Circ In; <see cref="Out"/> or <see cref="InOut"/> give the other forms.</summary>
	public static double CircIn(double t) => 1 - Math.Sqrt(1 - t * t);

	/// <summary>Back In: a reverse wind before forward.</summary>
	public static double BackIn(double t) => C3 * t * t * t - C1 * t * t;

	/// <summary>Back In-Out: a wind at both ends.</summary>
	public static double BackInOut(double t) => t < 0.5
		? Math.Pow(2 * t, 2) * ((C2 + 1) * 2 * t - C2) / 2
		: (Math.Pow(2 * t - 2, 2) * ((C2 + 1) * (2 * t - 2) + C2) + 2) / 2;

	/// <summary>Elastic In: an oscillation that builds up towards the end.</summary>
	public static double ElasticIn(double t) => -Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * C4);

	/// <summary>Elastic In-Out: an oscillation at both ends.</summary>
	public static double ElasticInOut(double t) => t < 0.5
		? -(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * C5)) / 2
		: Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * C5) / 2 + 1;

	/// <summary>Bounce Out: falls on, bounces; <see cref="BounceIn"/> falls off.</summary>
	public static double BounceOut(double t)
	{
		// Four parabola arcs with a coefficient of 7.5625 = (11/4)^2. The first arc reaches 1 at t
		// = 4/11, and later arcs rise to 0.75, 0.9375 and 0.984375.
		if (t < 4 / 11.0) return 7.5625 * t * t;
		if (t < 8 / 11.0) { t -= 6 / 11.0; return 7.5625 * t * t + 0.75; }
		if (t < 10 / 11.0) { t -= 9 / 11.0; return 7.5625 * t * t + 0.9375; }
		t -= 21 / 22.0;
		return 7.5625 * t * t + 0.984375;
	}

	/// <summary>Bounce In: falls off; <see cref="BounceOut"/> is the other end.</summary>
	public static double BounceIn(double t) => 1 - BounceOut(1 - t);

	/// <summary>Smoothstep: 3t²-2t³.</summary>
	public static double Smoothstep(double t) => t * t * (3 - 2 * t);

	/// <summary>Smootherstep: 6t⁵-15t⁴+10t³, flatter still at both ends.</summary>
	public static double Smootherstep(double t) => t * t * t * (t * (t * 6 - 15) + 10);

	// -------------- Tension curves ------------- //

	/// <summary>Anticipate: winds backwards past the start before going forward; <see cref="Overshoot"/> is this mirrored in time.</summary>
	public static Func<double, double> Anticipate(double tension) => t => t * t * ((tension + 1) * t - tension);

	/// <summary>Overshoot: runs forward past the end, then settles back. The counterpart to Anticipate.</summary>
	public static Func<double, double> Overshoot(double tension) => t =>
	{
		t -= 1;
		return t * t * ((tension + 1) * t + tension) + 1;
	};

	/// <summary>Anticipate then Overshoot: a little wind at both ends.</summary>
	public static Func<double, double> AnticipateOvershoot(double tension)
	{
		// The tension is scaled by 1.5 so the two half-length winds look comparable to a single
		// Anticipate.
		var s = tension * 1.5;
		return t => t < 0.5
			? 0.5 * (2 * t) * (2 * t) * ((s + 1) * 2 * t - s)
			: 0.5 * ((2 * t - 2) * (2 * t - 2) * ((s + 1) * (2 * t - 2) + s) + 2);
	}

	private static double WarpStart(double x, double k)
	{
		// The ends are clamped so Pow never sees x outside [0,1]. With k = 1 the exponent is 1,
		// hence the early return.
		if (x <= 0) return 0;
		if (k == 1) return x;
		if (x >= 1) return 1;
		// The exponent is k near x = 0 and 1 at x = 1. For example, k = 3 and x = 0.5 give an
		// exponent of 1.5.
		return Math.Pow(x, 1 + (k - 1) * (1 - x) * (1 - x));
	}

	/// <summary>Warps a curve's progress at both ends by the exponent 1+(k-1)(1-x)²; k = 1 leaves that end unchanged.</summary>
	public static Func<double, double> Warp(Func<double, double> curve, double start, double landing) => t => curve(WarpStart(1 - WarpStart(1 - t, landing), start));

	//  -------------- Damped spring ------------- //

	/// <summary>A damped spring response from 0, landing on 1 at t = 1; dampingRatio below, at or above 1.</summary>
	public static Func<double, double> Spring(double dampingRatio)
	{
		var z = dampingRatio;
		// g is the slowest decay rate: z when underdamped, and z - sqrt(z²-1) when overdamped.
		var g = z < 1 ? z : z - Math.Sqrt(Math.Max(0, z * z - 1));
		// g is floored at 0.02 so that settle = 14/g stays finite; z = 0 would otherwise divide by
		// zero.
		g = Math.Max(g, 0.02);
		// The initial horizon is 14 time constants, since e^-14 ≈ 8e-7. For z = 0.5 that gives 28.
		var settle = 14 / g;

		// The scan walks back in 0.004 steps to the last time the response is more than 0.002 from
		// 1; that time becomes the settle point.
		var e = settle;
		while (e > 0)
		{
			if (Math.Abs(1 - response(e)) > SettledWithin) { settle = e; break; }
			e -= 0.004;
		}
		// The remaining error at the settle point is blended in as residual·t³, so the curve lands
		// exactly on 1 at t = 1 while starting from 0.
		var residual = 1 - response(settle);
		return t => response(settle * t) + residual * t * t * t;

		double response(double x)
		{
			// The critically damped case is tested with a 1e-6 tolerance, because the other two
			// formulas divide by zero at z = 1.
			if (Math.Abs(z - 1) < 1e-6) return 1 - Math.Exp(-x) * (1 + x);
			if (z < 1)
			{
				var wd = Math.Sqrt(1 - z * z);
				return 1 - Math.Exp(-z * x) * (Math.Cos(wd * x) + z / wd * Math.Sin(wd * x));
			}
			var s = Math.Sqrt(z * z - 1);
			var k = z / s;
			return 1 - 0.5 * ((1 + k) * Math.Exp((s - z) * x) + (1 - k) * Math.Exp(-(s + z) * x));
		}
	}

	internal static double BezierCoordinate(double s, double p1, double p2)
	{
		var a = 1 - s;
		// This is a cubic bezier coordinate with endpoints fixed at 0 and 1, so s = 0 gives 0 and
		// s = 1 gives 1.
		return 3 * a * a * s * p1 + 3 * a * s * s * p2 + s * s * s;
	}
}
