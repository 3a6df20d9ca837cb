using System;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>Non-generic root of the contexts a definition's expressions are evaluated against.</summary>
public abstract class MotionContext
{
    /// <summary>
    /// The typed properties cast these fields, and a cast to a mismatched type throws.
    /// </summary>
    internal Visual ControlVisual = null!;
    internal object ProfileObject = null!;
    internal EventArgs ArgsObject = null!;

    /// <summary>
    /// Copies references only, so both contexts share the same control, profile and arguments.
    /// </summary>
    internal void CopyFrom(MotionContext other)
    {
        ControlVisual = other.ControlVisual;
        ProfileObject = other.ProfileObject;
        ArgsObject = other.ArgsObject;
    }
}

/// <summary>
/// The target the surrounding <see cref="MotionBehavior{TControl,TProfile,TArgs}"/> is for, and
/// the state that produced the play.
/// </summary>
/// <remarks>
/// Generic three ways, with <c>NoProfile</c> and <c>MotionPlayArgs</c> standing in for whatever
/// has none, so the control, profile and arguments are read with their own types.
/// </remarks>
public class MotionContext<TControl, TProfile, TArgs> : MotionContext
    where TControl : Visual
    where TArgs : EventArgs
{
    /// <summary>
    /// Leaves the fields null. They must be filled before the typed properties are of use.
    /// </summary>
    internal MotionContext() { }

    internal MotionContext(Visual control, object profile, EventArgs args)
    {
        ControlVisual = control;
        ProfileObject = profile;
        ArgsObject = args;
    }

    /// <summary>The target the surrounding <see cref="MotionBehavior{TControl,TProfile,TArgs}"/> is for.</summary>
    public TControl Control => (TControl)ControlVisual;

    /// <summary>Transient data the owner attached to the control — <c>NoProfile</c> if this role has none.</summary>
    public TProfile Profile => (TProfile)ProfileObject;

    /// <summary>The event's payload — <c>MotionPlayArgs</c> instance for roles with no event.</summary>
    public TArgs Args => (TArgs)ArgsObject;
}

/// <summary>
/// Context for a <see cref="DriveDef"/> — a <see cref="MotionContext{TControl,TProfile,TArgs}"/>
/// that can also read the properties the Drive watches.
/// </summary>
public sealed class DriveContext<TControl, TProfile, TArgs>
    : MotionContext<TControl, TProfile, TArgs>, IDriveSources
    where TControl : Visual
    where TArgs : EventArgs
{
    /// <summary>
    /// Empty until Bind, and until then Find throws for every property.
    /// </summary>
    private Track[] _sources = Array.Empty<Track>();

    void IDriveSources.Bind(Track[] sources) => _sources = sources;

    /// <summary>
    /// How fast a declared source is moving, in its own units per second.
    /// </summary>
    /// <remarks>
    /// Zero when the source is not moving; otherwise the velocity of its first component.
    /// </remarks>
    public double VelocityOf(MotionProperty<double> property)
    {
        var track = Find(property);
        // A finished or interrupted track can keep stale velocity, so IsMoving is checked first.
        return track.IsMoving ? track.Velocity[0] : 0;
    }

    /// <summary>
    /// The wrapper is found only if it is the same object the source was declared with, because
    /// Find compares by reference.
    /// </summary>
    public double VelocityOf(AvaloniaProperty<double> property) =>
        VelocityOf(AvaloniaMotionProperty<double>.For(property));

    /// <summary>Where a declared source is now, in its own units.</summary>
    public double ValueOf(MotionProperty<double> property) => property.Read(Find(property).Target);

    public double ValueOf(AvaloniaProperty<double> property) =>
        ValueOf(AvaloniaMotionProperty<double>.For(property));

    private Track Find(MotionProperty property)
    {
        foreach (var source in _sources)
        {
            // By reference, so an equal but distinct property object does not match.
            if (ReferenceEquals(source.Property, property)) return source;
        }

        throw new InvalidOperationException(
            $"Drive: '{property.Name}' is not one of the sources declared with From(...).");
    }
}

/// <summary>The profile stand-in for a definition with no <c>Attached</c>.</summary>
public sealed class NoProfile
{
    private NoProfile() { }

    /// <summary>
    /// The private constructor makes this the only instance.
    /// </summary>
    public static readonly NoProfile Value = new();
}

/// <summary>The argument stand-in for a role with no event — its play method takes no data.</summary>
public sealed class MotionPlayArgs : EventArgs
{
    private MotionPlayArgs() { }

    /// <summary>
    /// The private constructor makes this the only instance.
    /// </summary>
    public static readonly MotionPlayArgs Instance = new();
}
