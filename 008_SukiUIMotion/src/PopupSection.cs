using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;

namespace SukiUI.Motion
{
    /// <summary>
    /// Everything that makes an overlay an overlay: where its chrome comes from (a popup of the
    /// template), what drives it (an open property), how the host closes and which presses close it —
    /// with its own opening and closing stories.
    /// <code>
    /// .Popup()
    ///     .OpenWhen(ContextMenu.IsOpenProperty)
    ///     .CloseHostWith(m => m.Close())
    ///     .HoldOpenThroughCollapse()
    ///     .CloseOnPointerPressedOutside()
    ///     .OnOpening()...OnClosing()...
    /// </code>
    /// </summary>
    public sealed class PopupSection<TControl, TProfile> where TControl : TemplatedControl
    {
        internal readonly PopupDef Def = new PopupDef();

        internal PopupSection()
        {
            // Copied into a local so the lambdas capture the definition object rather than the
            // section.
            var def = Def;
            // Resolved each time the target is used, so it is null while the popup or its runtime
            // is not available.
            Root = MotionTarget.FromContext((ctx, _) => PopupRuntime.For(ctx.ControlVisual, def)?.RootControl);
            // Resolves to an empty sequence rather than null when there is no runtime.
            Items = new MotionItems(ctx => PopupRuntime.For(ctx.ControlVisual, def)?.CollectItems() ?? Array.Empty<Visual>());
        }

        /// <summary>The overlay's chrome.</summary>
        public MotionTarget Root { get; }

        /// <summary>The overlay's items.</summary>
        public MotionItems Items { get; }

        /// <summary>Take the chrome from a named popup in the control's template.</summary>
        public PopupSection<TControl, TProfile> PopupPart(string name) => PopupPart(_ => name);

        /// <summary>Take the chrome from the popup named by this control's state.</summary>
        public PopupSection<TControl, TProfile> PopupPart(Func<TControl, string> name)
        {
            // Later calls to PopupPart or ResolvedBy replace this resolver; only the last one
            // counts.
            Def.ResolvePopup = host => FindTemplatePopup(host, name((TControl)host));
            return this;
        }

        /// <summary>Resolve the chrome popup yourself.</summary>
        public PopupSection<TControl, TProfile> ResolvedBy(Func<TControl, Popup?> resolve)
        {
            Def.ResolvePopup = host => resolve((TControl)host);
            return this;
        }

        /// <summary>The part that is the chrome → <c>Root</c>.</summary>
        public PopupSection<TControl, TProfile> RootPart(string name)
        {
            Def.RootName = name;
            return this;
        }

        /// <summary>The presenter whose children are the popup's items → <c>Items</c>.</summary>
        public PopupSection<TControl, TProfile> ItemsPresenterPart(string name)
        {
            Def.ItemsPresenterName = name;
            return this;
        }

        /// <summary>The host's open property (<c>ContextMenu.IsOpenProperty</c>, …).</summary>
        public PopupSection<TControl, TProfile> OpenWhen(AvaloniaProperty<bool> property) => OpenWhen(_ => property);

        /// <summary>The open property taken from the control's state.</summary>
        public PopupSection<TControl, TProfile> OpenWhen(Func<TControl, AvaloniaProperty> property)
        {
            // The cast assumes the host is TControl, which holds for the control this motion is
            // attached to.
            Def.OpenProperty = host => property((TControl)host);
            return this;
        }

        /// <summary>How the host closes itself.</summary>
        public PopupSection<TControl, TProfile> CloseHostWith(Action<TControl> close)
        {
            Def.CloseHost = host => close((TControl)host);
            return this;
        }

        /// <summary>Drop the overlay on a press outside it (default: any control).</summary>
        public PopupSection<TControl, TProfile> CloseOnPointerPressedOutside(Func<TControl, bool>? when = null)
        {
            // With no predicate the press closes it for every host; otherwise the predicate
            // decides for each host.
            Def.CloseOnOutsidePress = when is null ? _ => true : host => when((TControl)host);
            return this;
        }

        /// <summary>Keep presses inside the overlay from closing it (default: any control).</summary>
        public PopupSection<TControl, TProfile> KeepPressesInside(Func<TControl, bool>? when = null)
        {
            Def.KeepPressesInside = when is null ? _ => true : host => when((TControl)host);
            return this;
        }

        /// <summary>Drop the overlay when an item is clicked (default: any control).</summary>
        public PopupSection<TControl, TProfile> CloseWhenItemClicked(Func<TControl, bool>? when = null)
        {
            Def.CloseWhenItemClicked = when is null ? _ => true : host => when((TControl)host);
            return this;
        }

        /// <summary>Drop the overlay instantly when its window deactivates.</summary>
        public PopupSection<TControl, TProfile> CloseInstantlyWhenWindowDeactivated()
        {
            Def.CloseOnDeactivated = true;
            return this;
        }

        /// <summary>Plays while the overlay opens — states and frames against <c>Root</c> and <c>Items</c>.</summary>
        public StepStarter<TControl, TProfile, EventArgs> OnOpening() =>
            new StepStarter<TControl, TProfile, EventArgs>(ChainState.ForReaction(Def.Open));

        /// <summary>Plays while the overlay closes.</summary>
        public StepStarter<TControl, TProfile, EventArgs> OnClosing() =>
            new StepStarter<TControl, TProfile, EventArgs>(ChainState.ForReaction(Def.Close));

        /// <summary>
        /// The first popup with the given name wins; null when none matches, for example before the
        /// template is applied.
        /// </summary>
        private static Popup? FindTemplatePopup(TemplatedControl host, string name)
        {
            foreach (var descendant in host.GetTemplateDescendants())
            {
                if (descendant is Popup popup && popup.Name == name)
                {
                    return popup;
                }
            }

            return null;
        }
    }

    public static class PopupSectionExtensions
    {
        /// <summary>This overlay's open/close stories and chrome mapping.</summary>
        public static PopupSection<TControl, TProfile> Popup<TControl, TProfile>(this MotionBuilder<TControl, TProfile> motion)
            where TControl : TemplatedControl
        {
            var section = new PopupSection<TControl, TProfile>();
            // The definition is registered right away, so all later fluent calls change the same
            // registered object.
            motion.Definition.Sections.Add(section.Def);
            return section;
        }

        /// <summary>Hold the context menu's overlay open while it closes.</summary>
        public static PopupSection<ContextMenu, TProfile> HoldOpenThroughCollapse<TProfile>(
            this PopupSection<ContextMenu, TProfile> section)
        {
            // Offered only for ContextMenu sections, through the type constraint on this
            // extension.
            section.Def.HoldClosing = true;
            return section;
        }
    }
}
