using System;
using Avalonia;
using Avalonia.Animation.Easings;

namespace SukiUI.Motion;

/// <summary>Configures one Animate action.</summary>
public sealed class AnimateBuilder<TControl, TProfile, TArgs, T> : ChainTail<TControl, TProfile, TArgs>
	where TControl : Visual
	where TArgs : EventArgs
{
	/// <summary>
	/// The builder only fills this definition; the shown setters do not check anything, and
	/// Validate reports missing or conflicting parts later.
	/// </summary>
	private readonly AnimateDef<T> _def;

	internal AnimateBuilder(ChainState chain, AnimateDef<T> def) : base(chain) => _def = def;

	/// <summary>The start value.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> From(T value)
	{
		// Every setter stores a delegate of the context, so fixed values and computed values are
		// read the same way when the segment is created.
		_def.From = _ => value;
		return this;
	}

	/// <summary>The start value, computed from the context.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> From(Func<MotionContext<TControl, TProfile, TArgs>, T> value)
	{
		// The context-typed function is wrapped, so the definition can call it with the
		// non-generic context it receives at run time.
		_def.From = Wrap(value);
		return this;
	}

	/// <summary>The target value.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> To(T value)
	{
		_def.To = _ => value;
		return this;
	}

	/// <summary>The target, computed from the context.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> To(Func<MotionContext<TControl, TProfile, TArgs>, T> value)
	{
		_def.To = Wrap(value);
		return this;
	}

	/// <summary>A time-based curve of the given length.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> Over(TimeSpan duration)
	{
		// Over and WithSpring are exclusive: AnimateDef.Validate throws when both are set.
		_def.Duration = _ => duration;
		return this;
	}

	/// <inheritdoc cref="Over(TimeSpan)"/>
	public AnimateBuilder<TControl, TProfile, TArgs, T> Over(Func<MotionContext<TControl, TProfile, TArgs>, TimeSpan> duration)
	{
		_def.Duration = Wrap(duration);
		return this;
	}

	/// <summary>An Avalonia easing for the Over(...) duration.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> WithEasing(Easing easing)
	{
		// An easing without Over(...) fails validation, because a spring curve has no duration to
		// ease.
		_def.Easing = _ => easing;
		return this;
	}

	/// <inheritdoc cref="WithEasing(Easing)"/>
	public AnimateBuilder<TControl, TProfile, TArgs, T> WithEasing(Func<MotionContext<TControl, TProfile, TArgs>, Easing> easing)
	{
		_def.Easing = Wrap(easing);
		return this;
	}

	/// <summary>A damped spring instead of a duration-curve.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> WithSpring(Spring spring)
	{
		// Calling this again replaces the earlier spring; the last call wins, as with every setter
		// here.
		_def.Spring = _ => spring;
		return this;
	}

	/// <inheritdoc cref="WithSpring(Spring)"/>
	public AnimateBuilder<TControl, TProfile, TArgs, T> WithSpring(Func<MotionContext<TControl, TProfile, TArgs>, Spring> spring)
	{
		_def.Spring = Wrap(spring);
		return this;
	}

	/// <summary>Adds to the property's velocity.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> AddVelocity(T velocity)
	{
		_def.AddVelocity = _ => velocity;
		return this;
	}

	/// <inheritdoc cref="AddVelocity(T)"/>
	public AnimateBuilder<TControl, TProfile, TArgs, T> AddVelocity(Func<MotionContext<TControl, TProfile, TArgs>, T> velocity)
	{
		_def.AddVelocity = Wrap(velocity);
		return this;
	}

	/// <summary>A pause before this action.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> Delay(TimeSpan delay)
	{
		_def.Delay = _ => delay;
		return this;
	}

	/// <inheritdoc cref="Delay(TimeSpan)"/>
	public AnimateBuilder<TControl, TProfile, TArgs, T> Delay(Func<MotionContext<TControl, TProfile, TArgs>, TimeSpan> delay)
	{
		_def.Delay = Wrap(delay);
		return this;
	}

	/// <summary>Completion waits for this animation to finish.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> MustFinish()
	{
		// Without this flag, the shown code does not make completion wait for this animation.
		_def.MustFinish = true;
		return this;
	}

	/// <summary>Retargets this animation if the property is already moving.</summary>
	public AnimateBuilder<TControl, TProfile, TArgs, T> RetargetIfMoving()
	{
		_def.Retarget = true;
		return this;
	}
}
