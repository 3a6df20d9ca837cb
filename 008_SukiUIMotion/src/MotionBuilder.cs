using Avalonia;
using Avalonia.Interactivity;

namespace SukiUI.Motion;

/// <summary>
/// Builds one behavior: which events trigger which motions. Every declaration returns a builder whose
/// steps render on the declaration itself, so the whole definition is one C# expression.
/// </summary>
public class MotionBuilder<TControl, TProfile>
    where TControl : Interactive
{
    internal readonly BehaviorDef Definition;

    /// <param name="definition">The behavior being built.</param>
    internal MotionBuilder(BehaviorDef definition) => Definition = definition;

    private TriggerBuilder<TControl, TProfile, TArgs> NewTrigger<TArgs>(TriggerSource source)
        where TArgs : EventArgs
    {
        // Each declaration gets its own trigger with a single source; the reaction is filled in
        // later by the chain.
        var trigger = new TriggerDef();
        trigger.Sources.Add(source);
        Definition.Triggers.Add(trigger);
        // The reaction and context factory are stored on the trigger only when the first action is
        // added, which is what Validate checks for.
        var chain = ChainState.ForTrigger(
            (reaction, createContext) =>
            {
                trigger.Reaction = reaction;
                trigger.CreateContext = createContext;
            });
        return new TriggerBuilder<TControl, TProfile, TArgs>(trigger, chain);
    }

    public TriggerBuilder<TControl, TProfile, TArgs> On<TArgs>(RoutedEvent<TArgs> routedEvent)
        where TArgs : RoutedEventArgs =>
        NewTrigger<TArgs>(new RoutedSource<TArgs>(routedEvent));

    public TriggerBuilder<TControl, TProfile, AvaloniaPropertyChangedEventArgs<T>> OnChanged<T>(
        AvaloniaProperty<T> property) =>
        NewTrigger<AvaloniaPropertyChangedEventArgs<T>>(new PropertySource(property));

    /// <summary>
    /// A CLR event on the control, for when a behavior needs one of the control's own events rather
    /// than a routed one: <paramref name="subscribe"/> adds the handler, <paramref name="unsubscribe"/>
    /// removes it again.
    /// </summary>
    public TriggerBuilder<TControl, TProfile, TArgs> OnEvent<TArgs>(
        Action<TControl, EventHandler<TArgs>> subscribe,
        Action<TControl, EventHandler<TArgs>> unsubscribe)
        where TArgs : EventArgs =>
        NewTrigger<TArgs>(new ClrSource((control, fire) =>
        {
            // The cast holds because the behavior only attaches to elements that are a TControl.
            var typed = (TControl)control;
            // The same handler instance is captured for both subscribe and unsubscribe, so the
            // removal matches the addition.
            EventHandler<TArgs> handler = (_, e) => fire(e);
            subscribe(typed, handler);
            return new Unsubscriber(() => unsubscribe(typed, handler));
        }, "OnEvent<" + typeof(TArgs).Name + ">"));

    /// <summary>A <see cref="OnEvent{TArgs}(Action{TControl, EventHandler{TArgs}}, Action{TControl, EventHandler{TArgs}})"/> for plain <see cref="EventHandler"/> events.</summary>
    public TriggerBuilder<TControl, TProfile, EventArgs> OnEvent(
        Action<TControl, EventHandler> subscribe,
        Action<TControl, EventHandler> unsubscribe) =>
        NewTrigger<EventArgs>(new ClrSource((control, fire) =>
        {
            // Same pattern as the generic overload, for events typed as plain EventHandler.
            var typed = (TControl)control;
            EventHandler handler = (_, e) => fire(e);
            subscribe(typed, handler);
            return new Unsubscriber(() => unsubscribe(typed, handler));
        }, "OnEvent"));

    /// <summary>Plays when the behavior is attached to the control.</summary>
    public TriggerBuilder<TControl, TProfile, EventArgs> OnEnabled() =>
        NewTrigger<EventArgs>(new LifecycleSource(Lifecycle.Enabled));

    /// <summary>Plays when the behavior is detached from the control.</summary>
    public TriggerBuilder<TControl, TProfile, EventArgs> OnDisabled() =>
        NewTrigger<EventArgs>(new LifecycleSource(Lifecycle.Disabled));

    public TriggerBuilder<TControl, TProfile, VisualTreeAttachmentEventArgs> OnAttachedToVisualTree() =>
        NewTrigger<VisualTreeAttachmentEventArgs>(new VisualTreeSource(attached: true));

    public TriggerBuilder<TControl, TProfile, VisualTreeAttachmentEventArgs> OnDetachedFromVisualTree() =>
        NewTrigger<VisualTreeAttachmentEventArgs>(new VisualTreeSource(attached: false));

    /// <summary>A template part of the control, resolved by name when the motion applies.</summary>
    public MotionTarget TemplatePart(string name) => MotionTarget.TemplatePart(name);
}

/// <summary>A <see cref="MotionBuilder{TControl, TProfile}"/> for behaviors that carry no profile.</summary>
public sealed class MotionBuilder<TControl> : MotionBuilder<TControl, NoProfile>
    where TControl : Interactive
{
    /// <summary>
    /// Exists so the profile-free builder can be handed to Configure(MotionBuilder&lt;TControl&gt;)
    /// through the base type.
    /// </summary>
    internal MotionBuilder(BehaviorDef definition) : base(definition)
    {
    }
}

/// <summary>The non-generic part of a behavior: what the inline delegate overload and <see cref="Motion.Attach"/> need.</summary>
public abstract class MotionBehavior
{
    /// <summary>
    /// Private protected: only subclasses in this assembly can derive, so ControlType and Attach
    /// stay internal.
    /// </summary>
    private protected MotionBehavior()
    {
    }

    internal abstract Type ControlType { get; }

    internal abstract IDisposable? Attach(AvaloniaObject element);

    /// <summary>
    /// Validation runs right after configuring, so a bad definition throws on first build instead
    /// of at trigger time.
    /// </summary>
    private protected static BehaviorDef Build(Action<BehaviorDef> configure)
    {
        var definition = new BehaviorDef();
        configure(definition);
        definition.Validate();
        return definition;
    }

    /// <summary>The element is not of the behavior's control type: nothing to attach.</summary>
    private protected IDisposable? Ignored(AvaloniaObject element) => null;

    /// <summary>
    /// Registers the <c>Enable</c> attached property pair for <typeparamref name="TBehavior"/> on
    /// <typeparamref name="THost"/> and wires it to <c>Attach</c>/dispose.
    /// </summary>
    protected static AttachedProperty<bool> RegisterEnable<TBehavior, THost>()
        where TBehavior : MotionBehavior, new()
        where THost : AvaloniaObject =>
        EnableRegistration.Register<TBehavior, THost>();
}

/// <summary>
/// A reusable set of motion behaviors for controls of type <typeparamref name="TControl"/>. The
/// definition is built once, on first attach, and shared by every control it is attached to; each
/// control supplies its own profile through <see cref="GetProfile"/>.
/// </summary>
public abstract class MotionBehavior<TControl, TProfile> : MotionBehavior
    where TControl : Interactive
{
    /// <summary>
    /// Built lazily on first attach and then shared by every control; no lock guards this, so first
    /// attaches are expected on one thread.
    /// </summary>
    private BehaviorDef? _definition;

    protected abstract void Configure(MotionBuilder<TControl, TProfile> motion);

    /// <summary>The profile for this control, seen by motions as <c>ctx.Profile</c>.</summary>
    protected abstract TProfile GetProfile(TControl control);

    internal virtual MotionBuilder<TControl, TProfile> CreateBuilder(BehaviorDef definition) =>
        new(definition);

    internal override Type ControlType => typeof(TControl);

    internal override IDisposable? Attach(AvaloniaObject element)
    {
        // Elements of another type return null rather than throwing, so the Enable property can
        // sit on any host type.
        if (element is not TControl control)
            return Ignored(element);

        // Configure runs only once per behavior object; later attaches reuse the same definition.
        _definition ??= Build(definition => Configure(CreateBuilder(definition)));
        return new BehaviorInstance<TControl, TProfile>(_definition, GetProfile, control);
    }
}

/// <summary>A <see cref="MotionBehavior{TControl, TProfile}"/> with no profile to give its motions.</summary>
public abstract class MotionBehavior<TControl> : MotionBehavior<TControl, NoProfile>
    where TControl : Interactive
{
    protected abstract void Configure(MotionBuilder<TControl> motion);

    /// <summary>
    /// The cast holds because CreateBuilder below always makes a MotionBuilder&lt;TControl&gt;.
    /// </summary>
    protected sealed override void Configure(MotionBuilder<TControl, NoProfile> motion) =>
        Configure((MotionBuilder<TControl>)motion);

    protected sealed override NoProfile GetProfile(TControl control) => NoProfile.Value;

    internal override MotionBuilder<TControl, NoProfile> CreateBuilder(BehaviorDef definition) =>
        new MotionBuilder<TControl>(definition);
}
