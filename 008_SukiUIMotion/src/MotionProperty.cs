using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Animation;
using Avalonia.Controls;

namespace SukiUI.Motion
{
    /// <summary>
    /// A property a keyframe animates. <see cref="MotionProperty{T}"/> couples the name to the typed
    /// read/write; <see cref="SukiMotion"/> has the built-ins.
    /// </summary>
    public abstract class MotionProperty
    {
        private protected MotionProperty(string name)
        {
            Name = name;
        }

        public string Name { get; }

        internal abstract int Components { get; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// A <see cref="MotionProperty"/> of value type <typeparamref name="T"/>: the name plus its read and
    /// write accessors, and the memberwise value handler the interpolation step works through.
    /// </summary>
    public abstract class MotionProperty<T> : MotionProperty
    {
        private protected MotionProperty(string name) : base(name)
        {
            Value = MotionValue<T>.Require();
        }

        internal override int Components => Value.Components;

        internal abstract T Read(Visual target);

        internal abstract void Write(Visual target, T value);

        /// <summary>How this type moves: splits a value into its interpolation components and back.</summary>
        internal MotionValue<T> Value { get; }
    }

    /// <summary>A <see cref="MotionProperty{T}"/> backed by delegates — the transform, blur and shadow built-ins.</summary>
    internal sealed class RenderMotionProperty : MotionProperty<double>
    {
        private readonly Func<Visual, double> _read;
        private readonly Action<Visual, double> _write;

        internal RenderMotionProperty(string name, Func<Visual, double> read, Action<Visual, double> write)
            : base(name)
        {
            _read = read;
            _write = write;
        }

        internal override double Read(Visual target) => _read(target);

        internal override void Write(Visual target, double value) => _write(target, value);
    }

    /// <summary>
    /// A <see cref="MotionProperty{T}"/> over an Avalonia property — a <see cref="StyledProperty{T}"/>
    /// or a <see cref="DirectPropertyBase{T}"/> — read and written through its getter /
    /// <c>SetValue</c> (unboxed via the typed property when it is one).
    /// </summary>
    internal sealed class AvaloniaMotionProperty<T> : MotionProperty<T>
    {
        /// <summary>
        /// One instance per Avalonia property and value type, so repeated lookups share the same
        /// object; the dictionary has no locking, so callers are expected to stay on one thread.
        /// </summary>
        private static readonly Dictionary<AvaloniaProperty, AvaloniaMotionProperty<T>> Cache = new Dictionary<AvaloniaProperty, AvaloniaMotionProperty<T>>();

        private readonly AvaloniaProperty<T> _property;
        private readonly StyledProperty<T>? _styled;
        private readonly DirectPropertyBase<T>? _direct;

        /// <summary>
        /// The styled and direct casts are done once here, so each frame's read and write picks the
        /// typed path without casting again.
        /// </summary>
        private AvaloniaMotionProperty(AvaloniaProperty<T> property) : base(property.Name)
        {
            _property = property;
            _styled = property as StyledProperty<T>;
            _direct = property as DirectPropertyBase<T>;
        }

        internal static AvaloniaMotionProperty<T> For(AvaloniaProperty<T> property)
        {
            if (!Cache.TryGetValue(property, out var mp))
            {
                // Inserted only on a miss, so an existing entry is never replaced.
                Cache[property] = mp = new AvaloniaMotionProperty<T>(property);
            }

            return mp;
        }

        /// <summary>
        /// The typed overloads avoid boxing; the untyped fallback boxes and casts, and throws if
        /// the stored value is not a T.
        /// </summary>
        internal override T Read(Visual target) =>
            _styled is not null ? target.GetValue(_styled) :
            _direct is not null ? target.GetValue(_direct) :
            (T)target.GetValue(_property)!;

        internal override void Write(Visual target, T value)
        {
            // The same order as Read: styled first, then direct, then the untyped setter.
            if (_styled is not null) target.SetValue(_styled, value);
            else if (_direct is not null) target.SetValue(_direct, value);
            else target.SetValue(_property, value);
        }
    }

    /// <summary>
    /// Common animatable properties to target from a keyframe — the built-ins profiles use.
    /// </summary>
    public static class SukiMotion
    {
        // The built-ins are not `AvaloniaProperty`s — animating them writes transform / effect
        // properties — so they are delegate-backed `RenderMotionProperty`s.

        /// <summary>Uniform scale; read from the X axis.</summary>
        public static readonly MotionProperty<double> ScaleProperty =
            new RenderMotionProperty("Scale", Transforms.ReadScaleX, Transforms.WriteScale);

        /// <summary>
        /// Reads and writes only the X axis, leaving Y as it is.
        /// </summary>
        public static readonly MotionProperty<double> ScaleXProperty =
            new RenderMotionProperty("ScaleX", Transforms.ReadScaleX, Transforms.WriteScaleX);

        public static readonly MotionProperty<double> ScaleYProperty =
            new RenderMotionProperty("ScaleY", Transforms.ReadScaleY, Transforms.WriteScaleY);

        public static readonly MotionProperty<double> TranslateXProperty =
            new RenderMotionProperty("TranslateX", Transforms.ReadTranslateX, Transforms.WriteTranslateX);

        public static readonly MotionProperty<double> TranslateYProperty =
            new RenderMotionProperty("TranslateY", Transforms.ReadTranslateY, Transforms.WriteTranslateY);

        public static readonly MotionProperty<double> RotateProperty =
            new RenderMotionProperty("Rotate", Transforms.ReadRotate, Transforms.WriteRotate);

        public static readonly MotionProperty<double> SkewXProperty =
            new RenderMotionProperty("SkewX", Transforms.ReadSkewX, Transforms.WriteSkewX);

        public static readonly MotionProperty<double> SkewYProperty =
            new RenderMotionProperty("SkewY", Transforms.ReadSkewY, Transforms.WriteSkewY);

        /// <summary>Gaussian blur radius — animating it assigns the control a <see cref="Avalonia.Media.BlurEffect"/> (cleared below 0.5).</summary>
        public static readonly MotionProperty<double> BlurProperty =
            new RenderMotionProperty("Blur", ReadBlur, WriteBlur);

        /// <summary>Drop-shadow opacity of the control's <see cref="Avalonia.Media.DropShadowEffect"/>.</summary>
        public static readonly MotionProperty<double> ShadowOpacityProperty =
            new RenderMotionProperty("ShadowOpacity",
                t => t.Effect is Avalonia.Media.DropShadowEffect d ? d.Opacity : 0,
                ShadowEffects.WriteOpacity);

        public static readonly MotionProperty<double> ShadowBlurProperty =
            new RenderMotionProperty("ShadowBlur",
                t => t.Effect is Avalonia.Media.DropShadowEffect d ? d.BlurRadius : 0,
                ShadowEffects.WriteBlur);

        public static readonly MotionProperty<double> ShadowOffsetXProperty =
            new RenderMotionProperty("ShadowOffsetX",
                t => t.Effect is Avalonia.Media.DropShadowEffect d ? d.OffsetX : 0,
                ShadowEffects.WriteOffsetX);

        public static readonly MotionProperty<double> ShadowOffsetYProperty =
            new RenderMotionProperty("ShadowOffsetY",
                t => t.Effect is Avalonia.Media.DropShadowEffect d ? d.OffsetY : 0,
                ShadowEffects.WriteOffsetY);

        /// <summary>
        /// With no blur effect the radius reads as 0, so an animation starts from no blur.
        /// </summary>
        private static double ReadBlur(Visual t) => t.Effect is Avalonia.Media.BlurEffect b ? b.Radius : 0;

        // Writing a radius below 0.5 clears the effect, so a blur animation back to 0 doesn't leave a
        // degenerate `BlurEffect` behind.
        private static void WriteBlur(Visual t, double v)
        {
            // For example 0.49 clears the effect and 0.5 sets a radius of 0.5.
            if (v >= 0.5)
            {
                OwnedEffects.Blur(t).Radius = v;
            }
            else if (t.Effect is Avalonia.Media.BlurEffect)
            {
                // Only a blur effect is cleared, so an effect of another kind, such as a drop
                // shadow, is left as it is.
                t.Effect = null;
            }
        }
    }
}
