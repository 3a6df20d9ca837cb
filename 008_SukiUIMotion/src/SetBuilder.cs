using System;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>A jump to a value: no curve, no time.</summary>
public sealed class SetBuilder<TControl, TProfile, TArgs, T> : ChainTail<TControl, TProfile, TArgs>
	where TControl : Visual
	where TArgs : EventArgs
{
	private readonly SetDef<T> _def;

	/// <summary>
	/// Like the other builders, this only fills the shared definition owned by the chain.
	/// </summary>
	internal SetBuilder(ChainState chain, SetDef<T> def) : base(chain) => _def = def;

	/// <summary>Jumps to a value, without animating.</summary>
	public SetBuilder<TControl, TProfile, TArgs, T> To(T value)
	{
		// A Set has no duration or easing, so To is the only field that Validate requires.
		_def.To = _ => value;
		return this;
	}

	/// <summary>Jumps to a value, computed from the context.</summary>
	public SetBuilder<TControl, TProfile, TArgs, T> To(Func<MotionContext<TControl, TProfile, TArgs>, T> value)
	{
		_def.To = Wrap(value);
		return this;
	}
}
