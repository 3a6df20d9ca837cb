/*
 * Holds the settings that PopupSection's fluent calls write for one control's overlay. Validate
 * checks that the required settings are present. Attach then gives the whole definition to
 * PopupRuntime, which drives the popup for a templated control.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;

namespace SukiUI.Motion
{
    /// <summary>
    /// <see cref="PopupSection{TControl, TProfile}"/>'s compiled form: how a control's overlay lives —
    /// a popup with its chrome (<see cref="PopupSectionExtensions.Popup{TControl, TProfile}"/>) —
    /// what drives it, its stories, and which presses close it.
    /// </summary>
    internal sealed class PopupDef : ISectionDef
    {
        /// <summary>
        /// Set by PopupPart or ResolvedBy; the later call wins.
        /// </summary>
        public Func<TemplatedControl, Popup?> ResolvePopup;
        public string? RootName;
        public string? ItemsPresenterName;
        public Func<TemplatedControl, AvaloniaProperty> OpenProperty;
        public readonly ReactionDef Open = new ReactionDef();
        public readonly ReactionDef Close = new ReactionDef();
        /// <summary>
        /// Left null unless CloseHostWith is called.
        /// </summary>
        public Action<TemplatedControl>? CloseHost;
        /// <summary>
        /// These checks get the host, so one definition can enable each behaviour per control; null
        /// means it was never configured.
        /// </summary>
        public Func<TemplatedControl, bool>? CloseOnOutsidePress;
        public Func<TemplatedControl, bool>? KeepPressesInside;
        public Func<TemplatedControl, bool>? CloseWhenItemClicked;
        public bool CloseOnDeactivated;
        /// <summary>
        /// Set only by HoldOpenThroughCollapse, which is offered just for ContextMenu sections.
        /// </summary>
        public bool HoldClosing;

        public void Validate()
        {
            if (ResolvePopup is null) throw new InvalidOperationException("Popup() needs PopupPart(...) or ResolvedBy(...).");
            if (RootName is null) throw new InvalidOperationException("Popup() needs RootPart(...).");
            if (OpenProperty is null) throw new InvalidOperationException("Popup() needs OpenWhen(...).");
            Open.Validate();
            Close.Validate();
        }

        /// <summary>
        /// Controls that are not templated get null, so nothing is attached to them.
        /// </summary>
        public IDisposable? Attach(Interactive control, Func<MotionContext> createContext) =>
            control is TemplatedControl t ? PopupRuntime.Create(t, this, createContext) : null;
    }
}
