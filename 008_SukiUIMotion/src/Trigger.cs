using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Interactivity;

namespace SukiUI.Motion;

internal enum Lifecycle
{
    None,
    Enabled,
    Disabled
}

/// <summary>
/// A trigger selector: where to listen, before the args are known. Where / Or /
/// IncludingHandled operate on the concrete TriggerBuilder.
/// </summary>
internal sealed class TriggerDef
{
    public readonly List<TriggerSource> Sources = new();
    public ReactionDef Reaction;
    /// <summary>
    /// Sources must not be empty; indexing from the end of an empty list throws.
    /// </summary>
    public TriggerSource Last => Sources[^1];

    /// <summary>
    /// Builds the reaction's typed context from the selector's control/profile and the
    /// trigger args.
    /// </summary>
    public Func<Visual, object, EventArgs, MotionContext> CreateContext;
}

/// <summary>
/// One selector source with its typed filter state, so a filter casts with its event's own
/// type even across a multi-source chain.
/// </summary>
internal abstract class TriggerSource
{
    /// <summary>
    /// Set together by Where; a second Where on the same source replaces both.
    /// </summary>
    public Func<MotionContext, bool> Filter;
    public Func<Visual, object, EventArgs, MotionContext> CreateFilterContext;
    /// <summary>
    /// Read only when Subscribe runs, so it must be set before the control is subscribed.
    /// </summary>
    public bool HandledToo;
    public abstract IDisposable Subscribe(Interactive control, Action<EventArgs> fire);
    public abstract string Describe();
    public virtual Lifecycle Lifecycle => Lifecycle.None;
    public virtual RoutedEvent RoutedEvent => null;
}

internal sealed class RoutedSource<TArgs>(RoutedEvent<TArgs> routedEvent) : TriggerSource where TArgs : RoutedEventArgs
{
    public override RoutedEvent RoutedEvent => routedEvent;

    public override IDisposable Subscribe(Interactive control, Action<EventArgs> fire)
    {
        // The same local function is added and removed; delegate equality on method and target
        // lets RemoveHandler match it.
        void Handler(object sender, TArgs e) => fire(e);
        // The tunnel phase is not listened to.
        control.AddHandler(routedEvent, Handler, RoutingStrategies.Direct | RoutingStrategies.Bubble, handledEventsToo: HandledToo);
        return new Unsubscriber(() => control.RemoveHandler(routedEvent, Handler));
    }

    public override string Describe() => $"On({routedEvent.Name})";
}

internal sealed class PropertySource(AvaloniaProperty property) : TriggerSource
{
    public override IDisposable Subscribe(Interactive control, Action<EventArgs> fire)
    {
        void Handler(object sender, AvaloniaPropertyChangedEventArgs e)
        {
            // PropertyChanged fires for every property of the control; only the chosen one fires
            // the trigger.
            if (e.Property == property) fire(e);
        }
        control.PropertyChanged += Handler;
        return new Unsubscriber(() => control.PropertyChanged -= Handler);
    }

    public override string Describe() => $"OnChanged({property.Name})";
}

internal sealed class ClrSource(Func<Interactive, Action<EventArgs>, IDisposable> subscribe, string name) : TriggerSource
{
    public override IDisposable Subscribe(Interactive control, Action<EventArgs> fire) => subscribe(control, fire);
    public override string Describe() => name;
}

internal sealed class VisualTreeSource(bool attached) : TriggerSource
{
    public override IDisposable Subscribe(Interactive control, Action<EventArgs> fire)
    {
        if (attached)
        {
            void Handler(object sender, VisualTreeAttachmentEventArgs e) => fire(e);
            control.AttachedToVisualTree += Handler;
            return new Unsubscriber(() => control.AttachedToVisualTree -= Handler);
        }

        void DetachHandler(object sender, VisualTreeAttachmentEventArgs e) => fire(e);
        control.DetachedFromVisualTree += DetachHandler;
        return new Unsubscriber(() => control.DetachedFromVisualTree -= DetachHandler);
    }

    public override string Describe() => attached ? "OnAttachedToVisualTree()" : "OnDetachedFromVisualTree()";
}

/// <summary>OnEnabled()/OnDisabled(): a lifecycle marker with no subscription of its own.</summary>
internal sealed class LifecycleSource(Lifecycle lifecycle) : TriggerSource
{
    public override Lifecycle Lifecycle => lifecycle;
    /// <summary>
    /// No subscription exists, so callers get null rather than a disposable.
    /// </summary>
    public override IDisposable Subscribe(Interactive control, Action<EventArgs> fire) => null;
    public override string Describe() => lifecycle == Lifecycle.Enabled ? "OnEnabled()" : "OnDisabled()";
}

internal sealed class Unsubscriber(Action dispose) : IDisposable
{
    private Action _dispose = dispose;
    public void Dispose()
    {
        // Clearing the action makes repeated Dispose calls no-ops.
        _dispose?.Invoke();
        _dispose = null;
    }
}

/// <summary>
/// The selector-stage builder, concrete with the trigger's args type fixed.
/// </summary>
public sealed class TriggerBuilder<TControl, TProfile, TArgs> : StepStarter<TControl, TProfile, TArgs>
    where TControl : Visual
    where TArgs : EventArgs
{
    private readonly TriggerDef _trigger;

    internal TriggerBuilder(TriggerDef trigger, ChainState chain) : base(chain)
    {
        _trigger = trigger;
    }

    /// <summary>Listens with the handled-events-too routing option on the most recently added routed source.</summary>
    public TriggerBuilder<TControl, TProfile, TArgs> IncludingHandled()
    {
        var source = _trigger.Last;
        if (source?.RoutedEvent is null)
        {
            throw new InvalidOperationException("IncludingHandled() applies to a routed event (On(...) or Or(...)).");
        }
        source.HandledToo = true;
        return this;
    }

    /// <summary>
    /// Filter on the most recently added trigger source, evaluated with the context and
    /// args of that particular event.
    /// </summary>
    public TriggerBuilder<TControl, TProfile, TArgs> Where(Func<MotionContext<TControl, TProfile, TArgs>, bool> condition)
    {
        var source = _trigger.Last;
        // The cast holds because this source's context always comes from the CreateFilterContext
        // set alongside it, with the same type arguments.
        source.Filter = ctx => condition((MotionContext<TControl, TProfile, TArgs>)ctx);
        source.CreateFilterContext = (control, profile, args) => new MotionContext<TControl, TProfile, TArgs>(control, profile, args);
        return this;
    }

    /// <summary>Adds another routed trigger; the args type widens to EventArgs.</summary>
    public TriggerBuilder<TControl, TProfile, EventArgs> Or<TOther>(RoutedEvent<TOther> routedEvent) where TOther : RoutedEventArgs
    {
        // The new builder shares this TriggerDef, so a following Where or IncludingHandled applies
        // to the source just added.
        _trigger.Sources.Add(new RoutedSource<TOther>(routedEvent));
        return new TriggerBuilder<TControl, TProfile, EventArgs>(_trigger, Chain);
    }

    /// <summary>Adds a property-change trigger.</summary>
    public TriggerBuilder<TControl, TProfile, EventArgs> OrChanged(AvaloniaProperty property)
    {
        _trigger.Sources.Add(new PropertySource(property));
        return new TriggerBuilder<TControl, TProfile, EventArgs>(_trigger, Chain);
    }
}
