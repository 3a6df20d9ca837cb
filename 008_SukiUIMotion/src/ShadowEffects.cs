using Avalonia;
using Avalonia.Media;

namespace SukiUI.Motion;

// Drop shadow properties over the visual's DropShadowEffect, obtained on
// first write. Opacity near zero detaches the effect entirely: the shadow
// exists only while it is visible.
internal static class ShadowEffects
{
    /// <summary>
    /// Opacity below 0.02 (for example 0.01) removes the effect rather than drawing a shadow that
    /// can't be seen.
    /// </summary>
    private const double DetachBelow = 0.02;

    internal static void WriteBlur(Visual t, double v) => Effect(t).BlurRadius = v;

    internal static void WriteOffsetX(Visual t, double v) => Effect(t).OffsetX = v;

    internal static void WriteOffsetY(Visual t, double v) => Effect(t).OffsetY = v;

    internal static void WriteOpacity(Visual t, double v)
    {
        if (v < DetachBelow)
        {
            // Only a drop shadow is removed; any other effect on the visual is left in place.
            if (t.Effect is DropShadowEffect)
                t.Effect = null;
            return;
        }
        // A later visible opacity gets a drop shadow again through OwnedEffects.
        Effect(t).Opacity = v;
    }

    private static DropShadowEffect Effect(Visual t) => OwnedEffects.DropShadow(t);
}
