using System.Collections.Generic;
using Avalonia;

namespace SukiUI.Motion;

/// <summary>One declared reaction: its steps and the clock that ticks it.</summary>
internal sealed class ReactionDef
{
	/// <summary>
	/// Every reaction starts with one empty step, so actions declared before the first AddStep land
	/// in step 0.
	/// </summary>
	public readonly List<StepDef> Steps = [new StepDef()];

	public Visual? Clock;

	public StepDef AddStep()
	{
		var step = new StepDef();
		Steps.Add(step);
		return step;
	}

	/// <summary>
	/// Validation walks every step, so the first half-filled action found throws before anything
	/// runs.
	/// </summary>
	public void Validate()
	{
		foreach (var step in Steps)
			step.Validate();
	}
}

/// <summary>One step: actions that run together.</summary>
internal sealed class StepDef
{
	public readonly List<ActionDef> Actions = [];

	public void Validate()
	{
		foreach (var a in Actions)
			a.Validate();
	}
}
