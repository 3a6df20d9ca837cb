using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;

namespace SukiUI.Motion
{
    /// <summary>
    /// Which visual element a motion animates: an explicit visual, one found from the context control's
    /// visual, a named template part, or by default the item or the context control's own visual.
    /// </summary>
    public sealed class MotionTarget
    {
        /// <summary>
        /// The resolver gets the context and the current item, which is null when no item is being
        /// animated; it may return null when nothing matches.
        /// </summary>
        private readonly Func<MotionContext, Visual, Visual?> _resolve;

        private MotionTarget(Func<MotionContext, Visual, Visual?> resolve)
        {
            _resolve = resolve;
        }

        /// <summary>
        /// The item is passed through as possibly null; only the default resolver relies on it,
        /// falling back to the control's visual.
        /// </summary>
        internal Visual? Resolve(MotionContext ctx, Visual? item) => _resolve(ctx, item!);

        internal static MotionTarget FromContext(Func<MotionContext, Visual, Visual?> resolve) =>
            new MotionTarget(resolve);

        /// <summary>An explicit element — its own visual, animated on its own.</summary>
        public static implicit operator MotionTarget(Visual visual) =>
            new MotionTarget((_, _) => visual);

        /// <summary>
        /// Animate a control resolved from the context control's visual. The lookup runs each time the
        /// target is resolved.
        /// </summary>
        public static MotionTarget Find(Func<Visual, Visual?> resolve) =>
            new MotionTarget((ctx, _) => resolve(ctx.ControlVisual));

        /// <summary>
        /// A named element of the context control's own template, looked up each time the target is resolved.
        /// </summary>
        internal static MotionTarget TemplatePart(string name) =>
            new MotionTarget((ctx, _) => FindTemplatePart(ctx.ControlVisual, name));

        internal static Control? FindTemplatePart(Visual host, string name)
        {
            // A non-templated host has no template parts, so the lookup yields null rather than
            // throwing.
            if (host is not TemplatedControl templated)
            {
                return null;
            }

            // Returns the first match in descendant order; with duplicate names a later part is
            // never reached.
            foreach (var descendant in templated.GetTemplateDescendants())
            {
                if (descendant is Control control && control.Name == name)
                {
                    return control;
                }
            }

            return null;
        }

        /// <summary>
        /// Per-item motions animate the item itself, while a motion with no item animates the
        /// control.
        /// </summary>
        internal static readonly MotionTarget Default = new MotionTarget((ctx, item) => item ?? ctx.ControlVisual);
    }

    /// <summary>
    /// The items of a control that a motion animates one after another.
    /// </summary>
    public sealed class MotionItems
    {
        private readonly Func<MotionContext, System.Collections.Generic.IEnumerable<Visual>> _resolve;

        internal MotionItems(Func<MotionContext, System.Collections.Generic.IEnumerable<Visual>> resolve)
        {
            _resolve = resolve;
        }

        internal System.Collections.Generic.IEnumerable<Visual> Resolve(MotionContext ctx) => _resolve(ctx);
    }
}
