using System;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>Configures one Drive action: a value recomputed every tick from its sources.</summary>
public sealed class DriveBuilder<TControl, TProfile, TArgs> : ChainTail<TControl, TProfile, TArgs>
	where TControl : Visual
	where TArgs : EventArgs
{
	private readonly DriveDef _def;

	/// <summary>
	/// Sources accumulate across From calls and are never replaced; Validate requires at least one.
	/// </summary>
	internal DriveBuilder(ChainState chain, DriveDef def) : base(chain) => _def = def;

	/// <summary>Adds an Avalonia property as a source.</summary>
	public DriveBuilder<TControl, TProfile, TArgs> From(AvaloniaProperty<double> source) =>
		From(MotionTarget.Default, AvaloniaMotionProperty<double>.For(source));

	/// <param name="source">Any scalar: read live every tick.</param>
	public DriveBuilder<TControl, TProfile, TArgs> From(MotionProperty<double> source) =>
		From(MotionTarget.Default, source);

	/// <param name="target">The element the source is read from.</param>
	public DriveBuilder<TControl, TProfile, TArgs> From(MotionTarget target, AvaloniaProperty<double> source) =>
		From(target, AvaloniaMotionProperty<double>.For(source));

	/// <param name="target">The element the sources are read from.</param>
	public DriveBuilder<TControl, TProfile, TArgs> From(MotionTarget target, params MotionProperty<double>[] sources)
	{
		// Each source is stored with the target it was declared against; a source whose target
		// does not resolve is dropped when the segment is created.
		foreach (var s in sources)
			_def.Sources.Add((target ?? (MotionTarget)(Visual?)null, s));
		return this;
	}

	/// <param name="value">The formula producing this property's value, each tick.</param>
	public DriveBuilder<TControl, TProfile, TArgs> With(Func<DriveContext<TControl, TProfile, TArgs>, double> value)
	{
		// The formula is stored against the base context and cast back to the typed drive context
		// when it is called, so the context passed in must be a DriveContext of these type
		// arguments.
		_def.With = ctx => value((DriveContext<TControl, TProfile, TArgs>)ctx);
		return this;
	}
}
