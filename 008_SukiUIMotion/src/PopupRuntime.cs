using System.Linq;
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;

namespace SukiUI.Motion;

// Drives a popup host's open and close reactions. Attaches only where the
// host's open property is a bool (including ContextMenu): anything else starts nothing.
// Wires the ambient lifecycle (outside presses, window deactivation) and closes
// the host through its own hook (default: clear the open property).
internal sealed class PopupRuntime : System.IDisposable
{
    // Keyed weakly by host; the entry is removed on disposal.
    private static readonly
        ConditionalWeakTable<Visual, System.Collections.Generic.List<PopupRuntime>> ByHost =
        new();

    private readonly TemplatedControl _host;
    private readonly PopupDef _def;
    private readonly System.Func<MotionContext> _createContext;
    private readonly AvaloniaProperty _openProperty;
    private Popup? _popup;
    private Control? _root;
    private Avalonia.Controls.Presenters.ItemsPresenter? _itemsPresenter;
    private Run? _current;
    private ReactionDef? _pending; // the reaction waiting for the popup's parts
    private bool _pendingHostOpen;
    private bool _selfClosing;

    // "_ambient" is the host's top level; "_window" is set when that top level
    // is a window watched for deactivation.
    private TopLevel? _ambient;
    private Window? _window;

    private PopupRuntime(TemplatedControl host, PopupDef def,
        System.Func<MotionContext> createContext, AvaloniaProperty openProperty)
    {
        _host = host;
        _def = def;
        _createContext = createContext;
        _openProperty = openProperty;

        // Several runtimes may share one host, one per definition; For tells them apart by
        // definition reference.
        ByHost.GetValue(host, _ => new System.Collections.Generic.List<PopupRuntime>()).Add(this);
        host.TemplateApplied += OnTemplateApplied;
        host.AttachedToLogicalTree += OnHostAttachedToLogicalTree;
        host.AttachedToVisualTree += OnHostAttachedToVisualTree;
        host.DetachedFromVisualTree += OnHostDetachedFromVisualTree;
        host.PropertyChanged += OnHostPropertyChanged;
        // The closing hook is wired only for context menus whose definition holds closing, but
        // Dispose removes it from any context menu.
        if (def.HoldClosing && host is ContextMenu menu)
            menu.Closing += OnMenuClosing;
        // Parts and the top level may already exist at construction, so both are tried now; the
        // tree events retry later.
        ResolveParts();
        WireAmbient();
    }

    public static PopupRuntime? Create(TemplatedControl host, PopupDef def,
        System.Func<MotionContext> createContext)
    {
        // Only a bool open property can drive the popup.
        if (def.OpenProperty(host) is not { PropertyType: not null } property
            || property.PropertyType != typeof(bool))
            return null;
        return new PopupRuntime(host, def, createContext, property);
    }

    // Finds the runtime registered on the host for this definition.
    public static PopupRuntime? For(Visual host, PopupDef def)
    {
        if (ByHost.TryGetValue(host, out var list))
            foreach (var runtime in list)
                if (ReferenceEquals(runtime._def, def))
                    return runtime;
        return null;
    }

    public Control? RootControl => _root;

    public Visual[] CollectItems()
    {
        var panel = _itemsPresenter?.Panel;
        // Empty when there is no items presenter or it has no panel yet, never null.
        return panel is null ? [] : panel.Children.ToArray<Visual>();
    }

    /// <summary>
    /// A null or unset value counts as closed.
    /// </summary>
    private bool HostIsOpen() => _host.GetValue(_openProperty) is true;

    private void CloseHost()
    {
        // The definition's hook replaces the default of clearing the open property.
        if (_def.CloseHost is { } close)
            close(_host);
        else
            _host.SetValue(_openProperty, false);
    }

    private void Play(ReactionDef reaction)
    {
        // Parts may not exist yet: resolve them, and if there is still no
        // root, hold the reaction until they appear.
        if (_popup is null || _root is null)
            ResolveParts();
        if (_root is null)
        {
            // Stop any run; the newest reaction waits for the parts.
            StopCurrent();
            _pending = reaction;
            // The host's open state is recorded so StartPending can drop this reaction if that
            // state flips before the parts arrive.
            _pendingHostOpen = HostIsOpen();
            return;
        }

        _pending = null;
        Start(reaction);
    }

    private void Start(ReactionDef reaction)
    {
        var previous = _current;
        // Only the open reaction shows the popup at its start; every other reaction hides it at
        // its end.
        var opening = ReferenceEquals(reaction, _def.Open);
        // The new run starts before the previous one is interrupted, so it picks up the values the
        // previous run left on the shared transforms.
        _current = Run.Play(reaction, _createContext(), TickOwner,
            opening ? Show : null, opening ? null : Hide);
        // ...then interrupt the previous, unless it is the same run.
        if (previous is { IsAlive: true } && !ReferenceEquals(previous, _current))
            previous.Interrupt();
    }

    private void Close()
    {
        // Plays the close reaction only while the popup is open; otherwise nothing runs and
        // nothing is hidden.
        if (_popup is { IsOpen: true })
            Play(_def.Close);
        // A popup that is not open needs no close reaction.
    }

    private void StopCurrent()
    {
        _current?.Interrupt();
        _current = null;
    }

    private void Show()
    {
        if (_popup is { } popup)
            popup.IsOpen = true;
    }

    private void Hide()
    {
        // Reset the root's blur before hiding the popup; the self-closing flag
        // keeps this close from reading as a dismissal.
        if (_root is { } root)
            SukiMotion.BlurProperty.Write(root, 0.0);
        if (_popup is { IsOpen: true } p)
        {
            // Without this flag, OnPopupPropertyChanged would take the popup closing as a
            // dismissal and close the host again, and OnMenuClosing would cancel the close.
            _selfClosing = true;
            try
            {
                p.IsOpen = false;
            }
            finally
            {
                _selfClosing = false;
            }
        }
    }

    // Stops the run and closes the popup at once, without a close reaction.
    private void InstantClose() =>
        StopAndRest(() =>
        {
            if (_popup is { IsOpen: true } p)
                p.IsOpen = false;
        });

    /// <summary>
    /// Stops the current run first so that nothing it does at its end can undo what "after" sets.
    /// </summary>
    private void StopAndRest(System.Action? after = null)
    {
        StopCurrent();
        after?.Invoke();
    }

    // ---------------------------------------------------------------------
    // Parts
    // ---------------------------------------------------------------------

    private Visual? TickOwner => _root is { } r && TopLevel.GetTopLevel(r) is not null ? r : _host;

    private void ResolveParts()
    {
        // The old popup's handlers are removed first so that a template change never leaves two
        // popups wired.
        UnwirePopup();
        _root = null;
        _itemsPresenter = null;
        _popup = _def.ResolvePopup(_host);
        if (_popup is null) return;
        _popup.PropertyChanged += OnPopupPropertyChanged;
        _popup.Opened += OnPopupOpened;
        // Presses and releases inside the popup; releases also when already handled.
        _popup.AddHandler(InputElement.PointerPressedEvent, OnPopupPointerPressed, RoutingStrategies.Direct | RoutingStrategies.Bubble);
        // Handled releases are needed: OnPopupPointerReleased acts only on releases that are
        // already handled.
        _popup.AddHandler(InputElement.PointerReleasedEvent, OnPopupPointerReleased, RoutingStrategies.Direct | RoutingStrategies.Bubble, handledEventsToo: true);
        if (_popup.Child is { } content)
        {
            _root = FindRoot(_popup);
            if (_root is not null && _def.ItemsPresenterName is { } n)
                _itemsPresenter = _root.GetLogicalDescendants().OfType<Avalonia.Controls.Presenters.ItemsPresenter>()
                    .FirstOrDefault(i => i.Name == n);
        }
    }

    private Control? FindRoot(Popup popup)
    {
        if (popup.Child is not { } child) return null;
        // The popup's child itself may be the root; otherwise the root is looked up as a template
        // part by name.
        return child.Name == _def.RootName ? child : MotionTarget.FindTemplatePart(child, _def.RootName);
    }

    private void UnwirePopup()
    {
        if (_popup is null) return;
        _popup.PropertyChanged -= OnPopupPropertyChanged;
        _popup.Opened -= OnPopupOpened;
        _popup.RemoveHandler(InputElement.PointerPressedEvent, OnPopupPointerPressed);
        _popup.RemoveHandler(InputElement.PointerReleasedEvent, OnPopupPointerReleased);
        _popup = null;
    }

    // A pending reaction starts once the root exists, unless the host's open
    // state has changed since it was deferred.
    private void StartPending()
    {
        if (_root is null || _pending is not { } reaction) return;
        _pending = null;
        // A host that has opened or closed since the reaction was deferred makes the reaction
        // stale, so it is dropped.
        if (HostIsOpen() != _pendingHostOpen) return;
        StopCurrent();
        Start(reaction);
    }

    // ---------------------------------------------------------------------
    // Host and popup events
    // ---------------------------------------------------------------------

    private void OnHostPropertyChanged(object? sender, AvaloniaPropertyChangedEventArgs e)
    {
        if (e.Property != _openProperty) return;
        // A value that is neither true nor false (for example unset) plays nothing.
        if (e.NewValue is true) Play(_def.Open);
        else if (e.NewValue is false) Close();
    }

    /// <summary>
    /// A new template brings new parts: the run on the old parts is stopped before they are
    /// resolved again.
    /// </summary>
    private void OnTemplateApplied(object? sender, TemplateAppliedEventArgs e) =>
        StopAndRest(() =>
        {
            ResolveParts();
            StartPending();
        });

    private void OnHostAttachedToLogicalTree(object? sender, LogicalTreeAttachmentEventArgs e)
    {
        ResolveParts();
        StartPending();
    }

    // TopLevel surfaces only exist once the host reaches the visual tree (not
    // at construction): wire lazily, idempotent.
    private void OnHostAttachedToVisualTree(object? sender, VisualTreeAttachmentEventArgs e) =>
        WireAmbient();

    // Leaving the visual tree stops the run, closes the popup and unwires
    // the ambient handlers.
    private void OnHostDetachedFromVisualTree(object? sender, VisualTreeAttachmentEventArgs e)
    {
        StopAndRest(() =>
        {
            // The popup is closed at once; no close reaction can run once the host has left the
            // visual tree.
            if (_popup is { IsOpen: true } p)
                p.IsOpen = false;
        });
        UnwireAmbient();
    }

    // A popup closed by something other than this runtime closes the host too.
    private void OnPopupPropertyChanged(object? sender, AvaloniaPropertyChangedEventArgs e)
    {
        // Acts only while the host still reads as open, so a close that started from the host is
        // not closed twice.
        if (e.Property == Popup.IsOpenProperty && e.NewValue is false && !_selfClosing
            && HostIsOpen())
            StopAndRest(CloseHost);
    }

    private void OnPopupOpened(object? sender, System.EventArgs e)
    {
        // Only when the host's own open-state events delivered nothing.
        if (HostIsOpen() && _current is null)
            Play(_def.Open);
    }

    private void OnPopupPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        // Marking the press handled keeps it from bubbling out of the popup, as the definition
        // asks.
        if (_def.KeepPressesInside?.Invoke(_host) == true) e.Handled = true;
    }

    // A handled release over a selected item closes the host when the
    // definition asks for it.
    private void OnPopupPointerReleased(object? sender, PointerReleasedEventArgs e)
    {
        // The release must already be handled, normally by the item that took the click, so plain
        // releases over the popup do nothing.
        if (!e.Handled || _def.CloseWhenItemClicked?.Invoke(_host) != true || !HostIsOpen()) return;
        if (_host is not ItemsControl items || e.Source is not Visual source) return;
        // Keyed by the item container under the release and that item's
        // selection: the close follows the selection (selecting closes).
        if (source.GetSelfAndVisualAncestors().OfType<Control>()
                .FirstOrDefault(c => items.IndexFromContainer(c) >= 0)
            is Avalonia.Controls.ISelectable { IsSelected: true })
            CloseHost();
    }

    // While the host's window is active and the popup is open, the menu's
    // close is held back and played as the close reaction instead.
    private void OnMenuClosing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // A menu that is closing itself, in an inactive window, or with its popup already shut
        // closes at once without a held reaction.
        e.Cancel = !_selfClosing && HostWindowActive() && _popup is { IsOpen: true };
        if (e.Cancel) Close();
    }

    /// <summary>
    /// Counts as active whenever the window can't be found: no popup parent, no placement target,
    /// or a top level that is not a window.
    /// </summary>
    private bool HostWindowActive() =>
        _host.GetLogicalParent() is not Popup { PlacementTarget: { } target }
        || TopLevel.GetTopLevel(target) is not Window window
        || window.IsActive;

    // ---------------------------------------------------------------------
    // Ambient: outside presses and window deactivation.
    // Wired once the host reaches a top level, unwired on detach.
    // ---------------------------------------------------------------------

    private void WireAmbient()
    {
        // Runs at most once per attachment; UnwireAmbient clears _ambient so a later attach wires
        // again.
        if (_ambient is not null || TopLevel.GetTopLevel(_host) is not { } top) return;
        _ambient = top;
        if (_def.CloseOnOutsidePress is not null)
            // Handled presses too: a press swallowed by a nested child still
            // counts.
            top.AddHandler(InputElement.PointerPressedEvent, OnWindowPointerPressed,
                RoutingStrategies.Direct | RoutingStrategies.Bubble, handledEventsToo: true);
        if (_def.CloseOnDeactivated && top is Window window)
        {
            _window = window;
            window.Deactivated += OnWindowDeactivated;
        }
    }

    private void UnwireAmbient()
    {
        _ambient?.RemoveHandler(InputElement.PointerPressedEvent, OnWindowPointerPressed);
        _ambient = null;
        if (_window is not null) _window.Deactivated -= OnWindowDeactivated;
        _window = null;
    }

    // Presses inside the popup are not outside presses.
    private void OnWindowPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        // Presses inside the popup also reach the top level and must not count as outside presses.
        if (e.Source is Visual v && (_popup?.IsInsidePopup(v) ?? false))
            return;
        if (_def.CloseOnOutsidePress?.Invoke(_host) == true && HostIsOpen())
            CloseHost();
    }

    private void OnWindowDeactivated(object? sender, System.EventArgs e)
    {
        // Close the popup at once, then the host if it is still open.
        InstantClose();
        if (HostIsOpen())
            CloseHost();
    }

    public void Dispose() =>
        StopAndRest(() =>
        {
            _host.TemplateApplied -= OnTemplateApplied;
            _host.AttachedToLogicalTree -= OnHostAttachedToLogicalTree;
            _host.AttachedToVisualTree -= OnHostAttachedToVisualTree;
            _host.DetachedFromVisualTree -= OnHostDetachedFromVisualTree;
            _host.PropertyChanged -= OnHostPropertyChanged;
            if (_host is ContextMenu menu)
                menu.Closing -= OnMenuClosing;
            UnwireAmbient();
            _pending = null;
            // Kept before unwiring so the released popup is left matching the host's open state.
            var popup = _popup;
            UnwirePopup();
            if (popup is not null)
                popup.IsOpen = HostIsOpen();
            if (ByHost.TryGetValue(_host, out var list))
                list.Remove(this);
        });
}
