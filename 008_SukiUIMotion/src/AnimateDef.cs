/*
 * Holds the internal definitions that the public builders fill in: per-context delegates and flags
 * for each action kind. Validate rejects incomplete or conflicting combinations before a reaction
 * runs. Create turns a definition into a runtime segment for one run. Animate, Set and Drive first
 * resolve their target from the context and the current item, and give a SkippedSegment when it
 * resolves to null. Cascade and Do build their segments without resolving a target.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Animation.Easings;

namespace SukiUI.Motion;

internal sealed class AnimateDef<T> : ActionDef
{
	public readonly MotionProperty<T> Property;
	/// <summary>
	/// Each value is a delegate of the context, so a constant from a builder and a computed value
	/// are read the same way when the segment is made.
	/// </summary>
	public Func<MotionContext, T>? From;
	public Func<MotionContext, T>? To;
	public Func<MotionContext, T>? AddVelocity;
	public Func<MotionContext, TimeSpan>? Duration;
	public Func<MotionContext, TimeSpan>? Delay;
	public Func<MotionContext, Easing>? Easing;
	public Func<MotionContext, Spring>? Spring;
	public bool MustFinish;
	public bool Retarget;

	public AnimateDef(MotionProperty<T> property) => Property = property;

	public override Segment Create(Run run, MotionContext ctx, Visual item, TimeSpan extraDelay)
	{
		var target = ResolveTarget(ctx, item);
		if (target is null) return new SkippedSegment(run);
		return new AnimateSegment<T>(run, Track.Get(target, Property), this, ctx, target, extraDelay);
	}

	/// <summary>
	/// Checks run in order and the first failure throws, so a def with no To and both curves
	/// reports only the missing To.
	/// </summary>
	public override void Validate()
	{
		if (To is null)
			throw new InvalidOperationException($"Animate({Property.Name}) needs a To(...).");
		// Over and WithSpring are mutually exclusive, and WithEasing only applies with Over; an
		// action with neither curve passes this check.
		if (Duration is not null && Spring is not null)
			throw new InvalidOperationException($"Animate({Property.Name}) has both Over(...) and WithSpring(...): pick one curve.");
		if (Easing is not null && Duration is null)
			throw new InvalidOperationException($"Animate({Property.Name}) has WithEasing(...) but no Over(...): an easing needs a duration.");
	}
}

internal sealed class SetDef<T> : ActionDef
{
	public readonly MotionProperty<T> Property;
	public Func<MotionContext, T>? To;

	public SetDef(MotionProperty<T> property) => Property = property;

	public override Segment Create(Run run, MotionContext ctx, Visual item, TimeSpan extraDelay)
	{
		var target = ResolveTarget(ctx, item);
		if (target is null) return new SkippedSegment(run);
		return new SetSegment<T>(run, Track.Get(target, Property), this, ctx, target);
	}

	public override void Validate()
	{
		if (To is null)
			throw new InvalidOperationException($"Set({Property.Name}) needs a To(...).");
	}
}

internal sealed class DriveDef : ActionDef
{
	public readonly MotionProperty<double> Property;
	public readonly List<(MotionTarget Target, MotionProperty<double> Source)> Sources = [];
	public Func<MotionContext, double>? With;
	public Func<MotionContext, MotionContext>? CreateContext;

	public DriveDef(MotionProperty<double> property) => Property = property;

	public override Segment Create(Run run, MotionContext ctx, Visual item, TimeSpan extraDelay)
	{
		var target = ResolveTarget(ctx, item);
		if (target is null) return new SkippedSegment(run);
		var sources = new List<Track>(Sources.Count);
		// A source whose target resolves to null is dropped without error, so the segment can get
		// fewer tracks than Sources holds, even none, though Validate requires at least one entry.
		foreach (var (spec, source) in Sources)
		{
			var resolved = spec.Resolve(ctx, item);
			if (resolved is not null) sources.Add(Track.Get(resolved, source));
		}
		return new DriveSegment(run, Track.Get(target, Property), this, ctx, target, sources.ToArray());
	}

	public override void Validate()
	{
		if (Sources.Count == 0)
			throw new InvalidOperationException($"Drive({Property.Name}) needs at least one From(...).");
		if (With is null)
			throw new InvalidOperationException($"Drive({Property.Name}) needs a With(...).");
	}
}

internal sealed class CascadeDef : ActionDef
{
	public readonly Func<MotionContext, System.Collections.Generic.IEnumerable<Visual>> Items;
	public readonly StepDef Item = new();
	/// <summary>
	/// By default, every neighbour is 30 ms apart whatever the int argument is; that argument is
	/// the item count passed to a builder's delegate.
	/// </summary>
	public Func<MotionContext, int, TimeSpan> Stagger = (_, _) => TimeSpan.FromMilliseconds(30);
	public Func<MotionContext, TimeSpan> InitialDelay = _ => TimeSpan.Zero;
	public Func<MotionContext, int>? FewerThan;
	public bool CompleteIfInterrupted;

	public CascadeDef(Func<MotionContext, System.Collections.Generic.IEnumerable<Visual>> items) => Items = items;

	/// <summary>
	/// The current item and extraDelay are not used: the cascade reads its own items through Items.
	/// </summary>
	public override Segment Create(Run run, MotionContext ctx, Visual item, TimeSpan extraDelay) => new CascadeSegment(run, this, ctx);

	/// <summary>
	/// Only the per-item step is checked; an empty step passes.
	/// </summary>
	public override void Validate() => Item.Validate();
}

/// <summary>Runs a plain delegate as a step action.</summary>
internal sealed class DoDef : ActionDef
{
	public readonly Action<MotionContext> Action;

	public DoDef(Action<MotionContext> action) => Action = action;

	public override Segment Create(Run run, MotionContext ctx, Visual item, TimeSpan extraDelay) => new DoSegment(run, this, ctx);
}
