/*
 * Gives callers a blur or drop-shadow effect on a visual to change, reusing the current effect
 * only when the weak table recorded it as taken here; otherwise a new one copying a same-type
 * effect's settings is installed and recorded. The table holds visuals weakly, so its entries
 * don't keep them alive.
 */
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Media;

namespace SukiUI.Motion;

internal static class OwnedEffects
{
    private static readonly ConditionalWeakTable<Visual, IEffect> Owned = new();

    internal static BlurEffect Blur(Visual t)
    {
        if (t.Effect is BlurEffect existing && IsOwned(t, existing)) return existing;
        // A blur set elsewhere keeps its radius; any other effect, or none, starts at radius 0.
        var blur = new BlurEffect { Radius = (t.Effect as BlurEffect)?.Radius ?? 0 };
        return Take(t, blur);
    }

    internal static DropShadowEffect DropShadow(Visual t)
    {
        if (t.Effect is DropShadowEffect existing && IsOwned(t, existing)) return existing;
        var shadow = t.Effect is DropShadowEffect current
            ? new DropShadowEffect { BlurRadius = current.BlurRadius, Color = current.Color, Opacity = current.Opacity, OffsetX = current.OffsetX, OffsetY = current.OffsetY }
            : new DropShadowEffect();
        return Take(t, shadow);
    }

    // Only effects this layer set are reused; any other effect is replaced by an owned copy.
    private static bool IsOwned(Visual t, IEffect effect) =>
        Owned.TryGetValue(t, out var current) && ReferenceEquals(current, effect);

    private static T Take<T>(Visual t, T effect) where T : class, IEffect
    {
        Owned.AddOrUpdate(t, effect);
        t.Effect = effect;
        return effect;
    }
}
