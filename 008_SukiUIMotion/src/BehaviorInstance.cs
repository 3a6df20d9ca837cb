/*
 * Runs one behavior definition on one control and keeps a per-control registry of running
 * instances so Motion.Simulate can find them. The constructor registers the instance, subscribes
 * each trigger source and attaches each section, then fires the Enabled lifecycle sources. Events
 * go through Fire, which applies the source's filter and plays the trigger's reaction on the
 * control. Dispose unsubscribes, fires the Disabled sources, then marks itself disposed and
 * unregisters.
 */
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Interactivity;
using Avalonia.Styling;

namespace SukiUI.Motion;

/// <summary>The instances of each control's behaviors, for <c>Motion.Simulate</c> to find them.</summary>
internal static class BehaviorRegistry
{
    /// <summary>
    /// A ConditionalWeakTable entry does not keep its control alive, so a collected control takes
    /// its instance list with it.
    /// </summary>
    private static readonly ConditionalWeakTable<AvaloniaObject, List<IBehaviorInstance>> Instances = [];

    public static void Add(AvaloniaObject element, IBehaviorInstance instance) =>
        Instances.GetValue(element, _ => []).Add(instance);

    public static void Remove(AvaloniaObject element, IBehaviorInstance instance)
    {
        if (Instances.TryGetValue(element, out var list))
            list.Remove(instance);
    }

    /// <summary>
    /// Returns a copy, so a caller that is iterating is not affected by later Add or Remove calls
    /// on the live list.
    /// </summary>
    public static IBehaviorInstance[] On(AvaloniaObject element) =>
        Instances.TryGetValue(element, out var list) ? [.. list] : [];
}

/// <summary>
/// One control's running behavior: the shared definition plus the control's profile. Subscribes to the
/// triggers and plays the reactions, so the definition itself stays control-free and shareable.
/// </summary>
internal sealed class BehaviorInstance<TControl, TProfile> : IBehaviorInstance, IDisposable
    where TControl : Interactive
{
    private readonly BehaviorDef _definition;
    private readonly Func<TControl, TProfile> _profile;
    private readonly TControl _control;
    private readonly List<IDisposable> _subscriptions = [];
    private bool _disposed;

    public BehaviorInstance(BehaviorDef definition, Func<TControl, TProfile> profile, TControl control)
    {
        _definition = definition;
        _profile = profile;
        _control = control;

        BehaviorRegistry.Add(control, this);

        foreach (var trigger in _definition.Triggers)
        foreach (var source in trigger.Sources)
        {
            var captured = trigger;
            var capturedSource = source;
            // A source may return null when there is nothing to undo, and only non-null
            // subscriptions are kept for Dispose.
            var subscription = source.Subscribe(control, args => Fire(captured, capturedSource, args, simulated: false));
            if (subscription is not null)
                _subscriptions.Add(subscription);
        }

        foreach (var section in _definition.Sections)
        {
            // The section gets a factory rather than a context, so the profile is read again each
            // time a context is made.
            var subscription = section.Attach(control,
                () => new MotionContext<TControl, TProfile, EventArgs>(_control, _profile(_control), EventArgs.Empty));
            if (subscription is not null)
                _subscriptions.Add(subscription);
        }

        FireLifecycle(Lifecycle.Enabled);
    }

    /// <param name="simulated">The simulated path: skips the trigger's filter.</param>
    private void Fire(TriggerDef trigger, TriggerSource source, EventArgs args, bool simulated)
    {
        if (_disposed || trigger.Reaction is not { } reaction)
            return;

        // The profile is read on every fire, not cached.
        var profile = _profile(_control);
        if (!simulated && source.Filter is { } filter
            && !filter(source.CreateFilterContext!(_control, profile, args)))
            return;

        var ctx = trigger.CreateContext!(_control, profile, args);
        Run.Play(reaction, ctx, _control);
    }

    private void FireLifecycle(Lifecycle lifecycle)
    {
        foreach (var trigger in _definition.Triggers)
        foreach (var source in trigger.Sources)
            if (source.Lifecycle == lifecycle)
                Fire(trigger, source, EventArgs.Empty, simulated: false);
    }

    /// <summary>
    /// Simulated fires pass null args and skip each source's filter, but still return early once
    /// disposed.
    /// </summary>
    public void Simulate(RoutedEvent routedEvent)
    {
        foreach (var trigger in _definition.Triggers)
        foreach (var source in trigger.Sources)
            if (source.RoutedEvent == routedEvent)
                Fire(trigger, source, null!, simulated: true);
    }

    public void Dispose()
    {
        if (_disposed)
            return;

        foreach (var subscription in _subscriptions)
            subscription.Dispose();
        _subscriptions.Clear();

        // Disabled sources must fire before _disposed is set, because Fire returns at once when
        // disposed and OnDisabled reactions would never play.
        FireLifecycle(Lifecycle.Disabled);
        _disposed = true;
        BehaviorRegistry.Remove(_control, this);
    }
}
