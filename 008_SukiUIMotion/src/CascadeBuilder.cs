using System;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>Configures one Cascade action: the item steps run once per item, staggered.</summary>
public sealed class CascadeBuilder<TControl, TProfile, TArgs> : ChainTail<TControl, TProfile, TArgs>
	where TControl : Visual
	where TArgs : EventArgs
{
	private readonly CascadeDef _def;

	internal CascadeBuilder(ChainState chain, CascadeDef def) : base(chain) => _def = def;

	/// <summary>The offset between two neighbours: 30 ms by default.</summary>
	public CascadeBuilder<TControl, TProfile, TArgs> WithStagger(TimeSpan stagger)
	{
		// The stagger delegate also receives the item count; the fixed and context-only overloads
		// ignore it.
		_def.Stagger = (_, _) => stagger;
		return this;
	}

	/// <param name="stagger">The offset between two neighbours, computed from the context.</param>
	public CascadeBuilder<TControl, TProfile, TArgs> WithStagger(Func<MotionContext<TControl, TProfile, TArgs>, TimeSpan> stagger)
	{
		var inner = Wrap(stagger);
		// The context is wrapped once, here, and the item count is discarded.
		_def.Stagger = (ctx, _) => inner(ctx);
		return this;
	}

	/// <param name="stagger">The offset between two neighbours: the context and the item count.</param>
	public CascadeBuilder<TControl, TProfile, TArgs> WithStagger(Func<MotionContext<TControl, TProfile, TArgs>, int, TimeSpan> stagger)
	{
		// The caller's function gets the item count, so the offset can shrink as the list grows,
		// for example 300 ms divided by the count.
		_def.Stagger = (ctx, count) => stagger((MotionContext<TControl, TProfile, TArgs>)ctx, count);
		return this;
	}

	/// <summary>The wait before the first item: 0 ms by default.</summary>
	public CascadeBuilder<TControl, TProfile, TArgs> WithInitialDelay(TimeSpan delay)
	{
		_def.InitialDelay = _ => delay;
		return this;
	}

	/// <param name="delay">The wait before the first item.</param>
	public CascadeBuilder<TControl, TProfile, TArgs> WithInitialDelay(Func<MotionContext<TControl, TProfile, TArgs>, TimeSpan> delay)
	{
		_def.InitialDelay = Wrap(delay);
		return this;
	}

	/// <summary>Only cascades when there are fewer items than this.</summary>
	public CascadeBuilder<TControl, TProfile, TArgs> OnlyWhenFewerThan(int count)
	{
		// With a limit of 10, ten or more items do not cascade.
		_def.FewerThan = _ => count;
		return this;
	}

	/// <param name="count">The item limit, computed from the context.</param>
	public CascadeBuilder<TControl, TProfile, TArgs> OnlyWhenFewerThan(Func<MotionContext<TControl, TProfile, TArgs>, int> count)
	{
		_def.FewerThan = Wrap(count);
		return this;
	}

	/// <summary>Completes the items' animations if the cascade is interrupted.</summary>
	public CascadeBuilder<TControl, TProfile, TArgs> CompleteIfInterrupted()
	{
		// This only sets the flag; the interrupted case is handled by the cascade segment.
		_def.CompleteIfInterrupted = true;
		return this;
	}
}
