using Avalonia;
using Avalonia.Animation;
using Avalonia.Animation.Easings;
using Avalonia.Media;
using Avalonia.Media.Transformation;

namespace SukiUI.Motion;

/// <summary>
/// Where a builder chain is writing: the reaction and its current step. A trigger's reaction is
/// created only when the first action is added to it.
/// </summary>
internal sealed class ChainState
{
    /// <summary>Called once, the first time the chain has something to store.</summary>
    private readonly Action<ReactionDef, Func<Visual, object, EventArgs, MotionContext>>? _onCreated;

    private ChainState(
        ReactionDef? reaction, StepDef? step, bool allowThen,
        Action<ReactionDef, Func<Visual, object, EventArgs, MotionContext>>? onCreated)
    {
        Reaction = reaction;
        Step = step;
        AllowThen = allowThen;
        _onCreated = onCreated;
    }

    public ReactionDef? Reaction { get; private set; }
    public StepDef? Step { get; private set; }
    public bool AllowThen { get; }

    /// <summary>Set by <see cref="ForImperative"/>: the control the reaction plays on.</summary>
    public Visual? ImperativeTarget { get; private init; }

    public static ChainState ForTrigger(
        Action<ReactionDef, Func<Visual, object, EventArgs, MotionContext>> onCreated) =>
        new(null, null, allowThen: true, onCreated);

    public static ChainState ForReaction(ReactionDef reaction) =>
        new(reaction, reaction.Steps[0], allowThen: true, null);

    /// <summary>A reaction with no trigger behind it: a detached <c>Motion.Of(target)...PlayAsync()</c> chain.</summary>
    public static ChainState ForImperative(Visual target)
    {
        var reaction = new ReactionDef();
        // Starts with a reaction and step already present, so no creation callback is needed.
        return new ChainState(reaction, reaction.Steps[0], allowThen: true, null)
        {
            ImperativeTarget = target,
        };
    }

    /// <summary>A cascade item: one step, nothing to chain into.</summary>
    public static ChainState ForCascadeItem(StepDef item) =>
        new(null, item, allowThen: false, null);

    public void Add(ActionDef action, Func<Visual, object, EventArgs, MotionContext> createContext)
    {
        // Only trigger chains start without a step; the first action creates the reaction and
        // reports it once.
        if (Step is null)
        {
            Reaction = new ReactionDef();
            Step = Reaction.Steps[0];
            // The context factory of the first action becomes the trigger's, so every action in
            // that reaction shares its types.
            _onCreated?.Invoke(Reaction, createContext);
        }

        Step.Actions.Add(action);
    }

    public void Then()
    {
        if (!AllowThen)
            throw new InvalidOperationException(
                "Then() is not available inside a cascade item: an item plays one step.");
        // Reaction is set by this point, because Then is only reachable from a ChainTail, which
        // exists only after an action was added.
        Step = Reaction!.AddStep();
    }
}

/// <summary>
/// The start of a step: declares the motions it plays.
/// </summary>
public class StepStarter<TControl, TProfile, TArgs> where TControl : Visual where TArgs : EventArgs
{
    internal readonly ChainState Chain;

    internal StepStarter(ChainState chain) => Chain = chain;

    private static MotionContext NewContext(Visual control, object profile, EventArgs args) =>
        new MotionContext<TControl, TProfile, TArgs>(control, profile, args);

    private T Add<T>(ActionDef action, T builder)
    {
        Chain.Add(action, NewContext);
        return builder;
    }
    /// <summary>
    /// A null target becomes a target built from a null Visual.
    /// </summary>
    private static MotionTarget Or(MotionTarget? target) => target ?? (MotionTarget)(Visual?)null;

    /// <param name="property">The <see cref="AvaloniaProperty"/> to animate.</param>
    public AnimateBuilder<TControl, TProfile, TArgs, T> Animate<T>(AvaloniaProperty<T> property) =>
        Animate(MotionTarget.Default, AvaloniaMotionProperty<T>.For(property));

    /// <param name="property">The motion property: see <see cref="AvaloniaMotionProperty{T}"/>.</param>
    public AnimateBuilder<TControl, TProfile, TArgs, T> Animate<T>(MotionProperty<T> property) =>
        Animate(MotionTarget.Default, property);

    /// <param name="target">The object whose property animates: the motion's control by default.</param>
    /// <param name="property">The <see cref="AvaloniaProperty"/> to animate.</param>
    public AnimateBuilder<TControl, TProfile, TArgs, T> Animate<T>(MotionTarget? target, AvaloniaProperty<T> property) =>
        Animate(target, AvaloniaMotionProperty<T>.For(property));

    /// <param name="target">The object whose property animates: the motion's control by default.</param>
    /// <param name="property">The motion property: see <see cref="AvaloniaMotionProperty{T}"/>.</param>
    public AnimateBuilder<TControl, TProfile, TArgs, T> Animate<T>(MotionTarget? target, MotionProperty<T> property)
    {
        var def = new AnimateDef<T>(property) { Target = Or(target) };
        return Add(def, new AnimateBuilder<TControl, TProfile, TArgs, T>(Chain, def));
    }

    /// <param name="property">The <see cref="AvaloniaProperty"/> to set.</param>
    public SetBuilder<TControl, TProfile, TArgs, T> Set<T>(AvaloniaProperty<T> property) =>
        Set(MotionTarget.Default, AvaloniaMotionProperty<T>.For(property));

    /// <param name="property">The motion property: see <see cref="AvaloniaMotionProperty{T}"/>.</param>
    public SetBuilder<TControl, TProfile, TArgs, T> Set<T>(MotionProperty<T> property) =>
        Set(MotionTarget.Default, property);

    /// <param name="target">The object whose property is set: the motion's control by default.</param>
    /// <param name="property">The <see cref="AvaloniaProperty"/> to set.</param>
    public SetBuilder<TControl, TProfile, TArgs, T> Set<T>(MotionTarget? target, AvaloniaProperty<T> property) =>
        Set(target, AvaloniaMotionProperty<T>.For(property));

    /// <param name="target">The object whose property is set: the motion's control by default.</param>
    /// <param name="property">The motion property: see <see cref="AvaloniaMotionProperty{T}"/>.</param>
    public SetBuilder<TControl, TProfile, TArgs, T> Set<T>(MotionTarget? target, MotionProperty<T> property)
    {
        var def = new SetDef<T>(property) { Target = Or(target) };
        return Add(def, new SetBuilder<TControl, TProfile, TArgs, T>(Chain, def));
    }

    /// <param name="property">The number to drive.</param>
    public DriveBuilder<TControl, TProfile, TArgs> Drive(AvaloniaProperty<double> property) =>
        Drive(MotionTarget.Default, AvaloniaMotionProperty<double>.For(property));

    /// <param name="property">The motion property: see <see cref="AvaloniaMotionProperty{T}"/>.</param>
    public DriveBuilder<TControl, TProfile, TArgs> Drive(MotionProperty<double> property) =>
        Drive(MotionTarget.Default, property);

    /// <param name="target">The object whose property is driven: the motion's control by default.</param>
    /// <param name="property">The number to drive.</param>
    public DriveBuilder<TControl, TProfile, TArgs> Drive(MotionTarget? target, AvaloniaProperty<double> property) =>
        Drive(target, AvaloniaMotionProperty<double>.For(property));

    /// <param name="target">The object whose property is driven: the motion's control by default.</param>
    /// <param name="property">The motion property: see <see cref="AvaloniaMotionProperty{T}"/>.</param>
    public DriveBuilder<TControl, TProfile, TArgs> Drive(MotionTarget? target, MotionProperty<double> property)
    {
        var def = new DriveDef(property)
        {
            Target = Or(target),
            CreateContext = ctx =>
            {
                var item = new DriveContext<TControl, TProfile, TArgs>();
                // Each drive run gets a new context carrying the values of the reaction's context.
                item.CopyFrom(ctx);
                return item;
            },
        };
        return Add(def, new DriveBuilder<TControl, TProfile, TArgs>(Chain, def));
    }

    /// <param name="items">What to animate: re-read every time the cascade runs.</param>
    /// <param name="item">Defines one item's motion: a single step, without <c>Then()</c>.</param>
    public CascadeBuilder<TControl, TProfile, TArgs> Cascade(
        MotionItems items, Action<StepStarter<TControl, TProfile, TArgs>> item) =>
        Cascade(items.Resolve, item);

    /// <param name="items">What to animate: re-read every time the cascade runs.</param>
    public CascadeBuilder<TControl, TProfile, TArgs> Cascade(
        Func<MotionContext<TControl, TProfile, TArgs>, IEnumerable<Visual>> items,
        Action<StepStarter<TControl, TProfile, TArgs>> item) =>
        Cascade(ChainTail<TControl, TProfile, TArgs>.Wrap(items), item);

    private CascadeBuilder<TControl, TProfile, TArgs> Cascade(
        Func<MotionContext, IEnumerable<Visual>> items,
        Action<StepStarter<TControl, TProfile, TArgs>> item)
    {
        var def = new CascadeDef(items);
        // The item's steps go into the cascade's own single step, not into the outer chain, and
        // Then() is rejected there.
        item(new StepStarter<TControl, TProfile, TArgs>(ChainState.ForCascadeItem(def.Item)));
        // The cascade is added to the outer chain only after its item has been defined.
        return Add(def, new CascadeBuilder<TControl, TProfile, TArgs>(Chain, def));
    }

    /// <param name="action">Code to run: in line with the animations, ordered against them by <c>Then()</c>.</param>
    public ChainTail<TControl, TProfile, TArgs> Do(Action<MotionContext<TControl, TProfile, TArgs>> action) =>
        Add(new DoDef(ctx => action((MotionContext<TControl, TProfile, TArgs>)ctx)),
            new ChainTail<TControl, TProfile, TArgs>(Chain));

    /// <param name="action">Code to run: in line with the animations, ordered against them by <c>Then()</c>.</param>
    public ChainTail<TControl, TProfile, TArgs> Do(Action action) =>
        Add(new DoDef(_ => action()), new ChainTail<TControl, TProfile, TArgs>(Chain));
}

/// <summary>A chain with at least one motion behind it: more can follow with <c>And()</c>.</summary>
public class ChainTail<TControl, TProfile, TArgs> where TControl : Visual where TArgs : EventArgs
{
    internal readonly ChainState Chain;

    internal ChainTail(ChainState chain) => Chain = chain;

    /// <summary>More motions at the same step: they all start playing together.</summary>
    public StepStarter<TControl, TProfile, TArgs> And() =>
        new(Chain);

    /// <summary>Starts the next step of the reaction.</summary>
    public StepStarter<TControl, TProfile, TArgs> Then()
    {
        Chain.Then();
        return new StepStarter<TControl, TProfile, TArgs>(Chain);
    }

    internal static Func<MotionContext, TResult> Wrap<TResult>(
        Func<MotionContext<TControl, TProfile, TArgs>, TResult> f) =>
        ctx => f((MotionContext<TControl, TProfile, TArgs>)ctx);
}
