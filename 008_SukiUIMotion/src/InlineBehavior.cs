using Avalonia;
using Avalonia.Interactivity;

namespace SukiUI.Motion;

/// <summary>
/// A behavior described by a delegate rather than a <see cref="MotionBehavior{TControl, TProfile}"/>
/// subclass: what <c>Motion.Configure(control, configure)</c> attaches. Its profile is always
/// <see cref="NoProfile"/>.
/// </summary>
/// <param name="configure">The definition, built once when the behavior is created.</param>
internal sealed class InlineBehavior<TControl>(Action<MotionBuilder<TControl>> configure) : MotionBehavior
    where TControl : Interactive
{
    /// <summary>
    /// Built eagerly in the constructor, so configuration errors surface when Motion.Configure is
    /// called.
    /// </summary>
    private readonly BehaviorDef _definition = Build(definition => configure(new MotionBuilder<TControl>(definition)));

    internal override Type ControlType => typeof(TControl);

    internal override IDisposable? Attach(AvaloniaObject element)
    {
        if (element is not TControl control)
            return Ignored(element);

        // The profile delegate ignores the control because this behavior never carries a profile.
        return new BehaviorInstance<TControl, NoProfile>(_definition, _ => NoProfile.Value, control);
    }
}
