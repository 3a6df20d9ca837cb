using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Media;

namespace SukiUI.Motion;

// Per-visual transform blocks: each visual gets one TransformGroup holding at
// most one translate, skew, rotate and scale element, in canonical order.
// Reads fall back to rest values where no block exists.
internal static class Transforms
{
    // Canonical child order in the group: translate, skew, rotate, scale.
    private const int TranslateRank = 0, SkewRank = 1, RotateRank = 2, ScaleRank = 3;

    /// <summary>
    /// Null fields are elements not yet created; Group is the TransformGroup last set on the
    /// visual.
    /// </summary>
    private sealed class Block
    {
        public TransformGroup? Group;
        public TranslateTransform? Translate;
        public SkewTransform? Skew;
        public RotateTransform? Rotate;
        public ScaleTransform? Scale;
    }

    // Static: transform blocks are per-visual, not per-run. Every run reads
    // and writes the same blocks, so a start carries the others' values.
    private static readonly ConditionalWeakTable<Visual, Block> Blocks = new();

    // ---- reads -----------------------------------------------------------
    // Block values first; scale also falls back to a plain ScaleTransform on
    // the visual.

    internal static double ReadScaleX(Visual? t) =>
        t is not null && Blocks.TryGetValue(t, out var b) && b.Scale is { } s
            ? s.ScaleX
            : t?.RenderTransform is ScaleTransform sc
                ? sc.ScaleX
                : 1.0;

    internal static double ReadScaleY(Visual? t) =>
        t is not null && Blocks.TryGetValue(t, out var b) && b.Scale is { } s
            ? s.ScaleY
            : t?.RenderTransform is ScaleTransform sc
                ? sc.ScaleY
                : 1.0;

    internal static double ReadTranslateX(Visual? t) =>
        t is not null && Blocks.TryGetValue(t, out var b) && b.Translate is { } tr
            ? tr.X
            : 0.0;

    internal static double ReadTranslateY(Visual? t) =>
        t is not null && Blocks.TryGetValue(t, out var b) && b.Translate is { } tr
            ? tr.Y
            : 0.0;

    internal static double ReadRotate(Visual? t) =>
        t is not null && Blocks.TryGetValue(t, out var b) && b.Rotate is { } r
            ? r.Angle
            : 0.0;

    internal static double ReadSkewX(Visual? t) =>
        t is not null && Blocks.TryGetValue(t, out var b) && b.Skew is { } s
            ? s.AngleX
            : 0.0;

    internal static double ReadSkewY(Visual? t) =>
        t is not null && Blocks.TryGetValue(t, out var b) && b.Skew is { } s
            ? s.AngleY
            : 0.0;

    // ---- writes ----------------------------------------------------------
    // Each ensures the managed group and sets the property: elements are
    // created on first use and reused afterwards.

    internal static void WriteScale(Visual t, double v)
    {
        var block = EnsureScale(t);
        block.Scale!.ScaleX = v;
        block.Scale.ScaleY = v;
    }

    internal static void WriteScaleX(Visual t, double v) => EnsureScale(t).Scale!.ScaleX = v;
    internal static void WriteScaleY(Visual t, double v) => EnsureScale(t).Scale!.ScaleY = v;

    internal static void WriteTranslateX(Visual t, double v)
    {
        var b = BlockOf(t);
        EnsureGroup(t, b);
        // Created on first write and placed by rank, so it keeps its slot after the other
        // elements.
        b.Translate ??= AddChild(b.Group!, new TranslateTransform(), TranslateRank);
        b.Translate.X = v;
    }

    internal static void WriteTranslateY(Visual t, double v)
    {
        var b = BlockOf(t);
        EnsureGroup(t, b);
        b.Translate ??= AddChild(b.Group!, new TranslateTransform(), TranslateRank);
        b.Translate.Y = v;
    }

    internal static void WriteRotate(Visual t, double v)
    {
        var b = BlockOf(t);
        EnsureGroup(t, b);
        b.Rotate ??= AddChild(b.Group!, new RotateTransform(), RotateRank);
        b.Rotate.Angle = v;
    }

    internal static void WriteSkewX(Visual t, double v)
    {
        var b = BlockOf(t);
        EnsureGroup(t, b);
        b.Skew ??= AddChild(b.Group!, new SkewTransform(), SkewRank);
        b.Skew.AngleX = v;
    }

    internal static void WriteSkewY(Visual t, double v)
    {
        var b = BlockOf(t);
        EnsureGroup(t, b);
        b.Skew ??= AddChild(b.Group!, new SkewTransform(), SkewRank);
        b.Skew.AngleY = v;
    }

    // ---- blocks ----------------------------------------------------------

    private static Block BlockOf(Visual t) => Blocks.TryGetValue(t, out var b) ? b : Blocks.GetValue(t, _ => new Block());

    private static Block EnsureScale(Visual t)
    {
        var b = BlockOf(t);
        EnsureGroup(t, b);
        // Starts at identity so writing ScaleX alone leaves ScaleY at 1.
        b.Scale ??= AddChild(b.Group!, new ScaleTransform(1.0, 1.0), ScaleRank);
        return b;
    }

    private static void EnsureGroup(Visual t, Block b)
    {
        // The group is rebuilt when something else has replaced the visual's RenderTransform; the
        // elements, and with them the last values written, are kept.
        if (b.Group is not null && ReferenceEquals(t.RenderTransform, b.Group)) return;
        // The old group is emptied so the same transform elements are never children of two
        // groups.
        b.Group?.Children.Clear();
        var tg = new TransformGroup();
        b.Group = tg;
        // A plain scale already on the visual is carried over.
        if (b.Scale is null && t.RenderTransform is ScaleTransform existingScale)
            b.Scale = new ScaleTransform(existingScale.ScaleX, existingScale.ScaleY);
        // Existing elements are re-added in canonical order.
        if (b.Translate is { } translate)
            AddChild(tg, translate, TranslateRank);
        if (b.Skew is { } skew)
            AddChild(tg, skew, SkewRank);
        if (b.Rotate is { } rotate)
            AddChild(tg, rotate, RotateRank);
        if (b.Scale is { } scale)
            AddChild(tg, scale, ScaleRank);
        t.RenderTransform = tg;
    }

    // Insert by kind: slot the new transform among the existing children
    // by rank (canonical translate/skew/rotate/scale order; stable for
    // same-rank children).
    private static T AddChild<T>(TransformGroup group, T child, int rank) where T : Transform
    {
        var idx = 0;
        foreach (var c in group.Children)
        {
            // Stops before the first child of equal or higher rank; for example, with translate
            // and scale present, a rotate goes in at index 1.
            if (Rank(c) >= rank) break;
            idx++;
        }

        group.Children.Insert(idx, child);
        return child;
    }

    private static int Rank(Transform t) => t switch
    {
        TranslateTransform => TranslateRank,
        SkewTransform => SkewRank,
        RotateTransform => RotateRank,
        _ => ScaleRank
    };
}
