using System;
using Avalonia;

namespace SukiUI.Motion;

internal abstract class ActionDef
{
	/// <summary>Which element this action acts on: <see cref="MotionTarget.Default"/> unless set.</summary>
	public MotionTarget Target = MotionTarget.Default;

	/// <summary>The segment this action plays as - <see cref="SkippedSegment"/> when the target cannot be resolved.</summary>
	/// <param name="extraDelay">An extra delay for the segment.</param>
	public abstract Segment Create(Run run, MotionContext ctx, Visual item, TimeSpan extraDelay);

	/// <summary>Reports a half-filled action before it runs. A no-op by default.</summary>
	public virtual void Validate()
	{
	}

	/// <summary>
	/// Returns null when the target cannot be resolved; each Create then returns a SkippedSegment
	/// instead of throwing.
	/// </summary>
	protected Visual? ResolveTarget(MotionContext ctx, Visual item) => Target.Resolve(ctx, item);
}
