/*
 * Turns each supported value type into a fixed-length run of doubles and back, so the
 * interpolation step only ever blends plain numbers. The static initializer of
 * MotionValue<T>.Default runs once per closed type and calls MotionValues.Create, which tests
 * typeof(T) against a fixed list and returns a matching handler or null. Require turns that null
 * into a NotSupportedException. Callers must pass spans at least Components long. Split and Join
 * use the same index order, so a Split followed by a Join gives back the value, apart from the
 * rounding and clamping some handlers apply.
 */
using System;
using Avalonia;
using Avalonia.Media;

namespace SukiUI.Motion
{
    /// <summary>
    /// How the interpolation step moves a value: splits it into flat components for the timing engine,
    /// then joins the interpolated components back. One instance per supported value type, resolved once
    /// (<see cref="MotionValues.Create"/>), so the per-frame path is the value-type specific code.
    /// </summary>
    internal abstract class MotionValue<T>
    {
        /// <summary>
        /// The instance for <typeparamref name="T"/>, or <see langword="null"/> when the value type has
        /// no components handler (<see cref="Require"/> then throws).
        /// </summary>
        public static readonly MotionValue<T>? Default = (MotionValue<T>?)MotionValues.Create(typeof(T));

        /// <summary>
        /// MotionProperty&lt;T&gt; calls this from its constructor, so declaring a property of an
        /// unsupported type fails when the property is built, not on a frame.
        /// </summary>
        public static MotionValue<T> Require()
        {
            return Default ?? throw new NotSupportedException(
                "SukiUI.Motion cannot animate values of type " + typeof(T).Name +
                ". Supported types: double, float, int, Color, Point, Vector, Size, Thickness, CornerRadius.");
        }

        /// <summary>
        /// The number of doubles Split writes and Join reads, at indexes 0 to Components - 1; a
        /// shorter span throws IndexOutOfRangeException.
        /// </summary>
        public abstract int Components { get; }

        public abstract void Split(T value, Span<double> into);

        public abstract T Join(ReadOnlySpan<double> components);
    }

    internal static class MotionValues
    {
        /// <summary>
        /// Returns object because each branch produces a different closed type; the cast in Default
        /// depends on every branch returning MotionValue of exactly the type it tested.
        /// </summary>
        internal static object? Create(Type type)
        {
            if (type == typeof(double)) return new DoubleValue();
            if (type == typeof(float)) return new FloatValue();
            if (type == typeof(int)) return new IntValue();
            if (type == typeof(Color)) return new ColorValue();
            if (type == typeof(Point)) return new PointValue();
            if (type == typeof(Vector)) return new VectorValue();
            if (type == typeof(Size)) return new SizeValue();
            if (type == typeof(Thickness)) return new ThicknessValue();
            if (type == typeof(CornerRadius)) return new CornerRadiusValue();
            // Matching is by exact Type equality, so nullable forms such as double? and any
            // unlisted type get null here.
            return null;
        }

        private sealed class DoubleValue : MotionValue<double>
        {
            public override int Components => 1;

            public override void Split(double value, Span<double> into) => into[0] = value;

            public override double Join(ReadOnlySpan<double> c) => c[0];
        }

        private sealed class FloatValue : MotionValue<float>
        {
            public override int Components => 1;

            /// <summary>
            /// float to double is exact; only Join's narrowing cast can lose precision.
            /// </summary>
            public override void Split(float value, Span<double> into) => into[0] = value;

            public override float Join(ReadOnlySpan<double> c) => (float)c[0];
        }

        private sealed class IntValue : MotionValue<int>
        {
            public override int Components => 1;

            public override void Split(int value, Span<double> into) => into[0] = value;

            /// <summary>
            /// Math.Round defaults to round-half-to-even, so an interpolated 2.5 joins as 2 and 3.5
            /// as 4.
            /// </summary>
            public override int Join(ReadOnlySpan<double> c) => (int)Math.Round(c[0]);
        }

        private sealed class ColorValue : MotionValue<Color>
        {
            public override int Components => 4;

            public override void Split(Color value, Span<double> into)
            {
                // A, R, G, B is the argument order of Color.FromArgb in Join, so each channel
                // comes back in its own slot.
                into[0] = value.A;
                into[1] = value.R;
                into[2] = value.G;
                into[3] = value.B;
            }

            public override Color Join(ReadOnlySpan<double> c) =>
                Color.FromArgb(Channel(c[0]), Channel(c[1]), Channel(c[2]), Channel(c[3]));

            /// <summary>
            /// Round, then clamp to the byte range: 255.6 rounds to 256 and becomes 255, -3 becomes
            /// 0, 127.5 rounds to even 128.
            /// </summary>
            private static byte Channel(double v) => (byte)Math.Clamp(Math.Round(v), 0, 255);
        }

        private sealed class PointValue : MotionValue<Point>
        {
            public override int Components => 2;

            public override void Split(Point value, Span<double> into)
            {
                into[0] = value.X;
                into[1] = value.Y;
            }

            /// <summary>
            /// Not clamped, because point coordinates may be negative.
            /// </summary>
            public override Point Join(ReadOnlySpan<double> c) => new Point(c[0], c[1]);
        }

        private sealed class VectorValue : MotionValue<Vector>
        {
            public override int Components => 2;

            public override void Split(Vector value, Span<double> into)
            {
                into[0] = value.X;
                into[1] = value.Y;
            }

            public override Vector Join(ReadOnlySpan<double> c) => new Vector(c[0], c[1]);
        }

        private sealed class SizeValue : MotionValue<Size>
        {
            public override int Components => 2;

            public override void Split(Size value, Span<double> into)
            {
                into[0] = value.Width;
                into[1] = value.Height;
            }

            // Width/height cannot go negative — clamp the interpolated value into the set's contract.
            public override Size Join(ReadOnlySpan<double> c) => new Size(Math.Max(0, c[0]), Math.Max(0, c[1]));
        }

        private sealed class ThicknessValue : MotionValue<Thickness>
        {
            public override int Components => 4;

            public override void Split(Thickness value, Span<double> into)
            {
                // Left, Top, Right, Bottom matches the Thickness constructor order used in Join;
                // negative margins are not clamped.
                into[0] = value.Left;
                into[1] = value.Top;
                into[2] = value.Right;
                into[3] = value.Bottom;
            }

            public override Thickness Join(ReadOnlySpan<double> c) => new Thickness(c[0], c[1], c[2], c[3]);
        }

        private sealed class CornerRadiusValue : MotionValue<CornerRadius>
        {
            public override int Components => 4;

            public override void Split(CornerRadius value, Span<double> into)
            {
                // This order matches the four-argument CornerRadius constructor in Join (top-left,
                // top-right, bottom-right, bottom-left).
                into[0] = value.TopLeft;
                into[1] = value.TopRight;
                into[2] = value.BottomRight;
                into[3] = value.BottomLeft;
            }

            // Radii cannot go negative — clamp the interpolated value into the set's contract.
            public override CornerRadius Join(ReadOnlySpan<double> c) =>
                new CornerRadius(Math.Max(0, c[0]), Math.Max(0, c[1]), Math.Max(0, c[2]), Math.Max(0, c[3]));
        }
    }
}
