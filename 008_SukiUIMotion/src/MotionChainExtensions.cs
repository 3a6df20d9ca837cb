using System.Threading.Tasks;
using Avalonia;
using Avalonia.Interactivity;

namespace SukiUI.Motion;

/// <summary>
/// The imperative motion entry: fluent motions on demand, for the gaps behaviors don't cover, plus
/// attaching, simulating and stopping behaviors and motions by hand.
/// Every step shares the target as its clock: pass a different one to
/// <see cref="MotionPlayExtensions.UsingClockOf{TControl}(StepStarter{TControl, NoProfile, MotionPlayArgs}, Avalonia.Visual)"/>
/// when motions need to run on another tree.
/// </summary>
public static class Motion
{
    /// <inheritdoc cref="Motion"/>
    public static StepStarter<TControl, NoProfile, MotionPlayArgs> Of<TControl>(TControl target)
        where TControl : Visual =>
        new(ChainState.ForImperative(target));

    /// <summary>Attaches a behavior defined by <paramref name="configure"/> to <paramref name="control"/>; dispose the result to detach it.</summary>
    public static IDisposable? Configure<TControl>(TControl control, Action<MotionBuilder<TControl>> configure)
        where TControl : Interactive =>
        Attach(control, new InlineBehavior<TControl>(configure));

    /// <summary>Attaches <paramref name="behavior"/> to <paramref name="control"/>; dispose the result to detach it.</summary>
    public static IDisposable? Attach(AvaloniaObject control, MotionBehavior behavior)
    {
        // Checked here so a mismatched control throws instead of the behavior silently returning
        // null.
        if (!behavior.ControlType.IsInstanceOfType(control))
            throw new ArgumentException(
                $"{behavior.GetType().Name} animates a {behavior.ControlType.Name}, not a {control.GetType().Name}.",
                nameof(control));

        return behavior.Attach(control);
    }

    /// <summary>Plays every behavior on <paramref name="element"/> as if <paramref name="routedEvent"/> had been raised on it.</summary>
    public static void Simulate(AvaloniaObject element, RoutedEvent routedEvent)
    {
        foreach (var instance in BehaviorRegistry.On(element))
            instance.Simulate(routedEvent);
    }

    /// <summary>Stops every motion running on <paramref name="target"/>.</summary>
    public static void Stop(Visual target) => Run.StopAll(target);
}

/// <summary>The invocable end of an imperative chain: runs the reaction and hands back its completion.</summary>
public static class MotionPlayExtensions
{
    /// <summary>Plays the reaction once and completes when it ends.</summary>
    public static Task<bool> PlayAsync<TControl>(
        this ChainTail<TControl, NoProfile, MotionPlayArgs> chain)
        where TControl : Visual
    {
        var state = chain.Chain;
        var reaction = state.Reaction;
        // Throws for an empty chain before anything starts playing.
        reaction.Validate();

        var target = state.ImperativeTarget
                     ?? throw new System.InvalidOperationException(
                         "PlayAsync() is for motions started with Motion.Of(...).");

        var ctx = new MotionContext<TControl, NoProfile, MotionPlayArgs>(
            target, NoProfile.Value, MotionPlayArgs.Instance);

        // The clock set by UsingClockOf wins; otherwise the target's own tree drives the steps.
        return Run.Play(reaction, ctx, reaction.Clock ?? target).Completion;
    }

    /// <summary>
    /// Runs the reaction's steps on the clock of <paramref name="clock"/>'s tree instead of the
    /// target's, which otherwise drives the clock of its own tree.
    /// </summary>
    public static StepStarter<TControl, NoProfile, MotionPlayArgs> UsingClockOf<TControl>(
        this StepStarter<TControl, NoProfile, MotionPlayArgs> starter, Visual clock)
        where TControl : Visual
    {
        // Stored on the shared reaction, so it applies to every step of the chain, not just this
        // one.
        starter.Chain.Reaction.Clock = clock;
        return starter;
    }
}
