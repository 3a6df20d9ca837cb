using System;

namespace EvvaZa.Core;

/// <summary>
/// Describes one trigger activity interval. <see cref="End"/> is null for instant triggers.
/// </summary>
/// <param name="Start">Inclusive local configured timestamp at which the trigger became active.</param>
/// <param name="End">
/// Exclusive local configured timestamp at which the trigger stopped being active, or null for an
/// instant trigger.
/// </param>
public readonly struct TriggerWindow
{
	public TriggerWindow(DateTimeOffset start, DateTimeOffset? end)
	{
		this.Start = start;
		this.End = end;
	}

	/// <summary>
	/// Inclusive trigger activity start.
	/// </summary>
	public DateTimeOffset Start { get; }

	/// <summary>
	/// Exclusive trigger activity end, or null when the trigger is instant.
	/// </summary>
	public DateTimeOffset? End { get; }

	/// <summary>
	/// Returns whether a timestamp lies in the half-open interval on which execution may run.
	/// </summary>
	public bool Contains(DateTimeOffset timestamp)
	{
		// Before Start means not yet active, for instant and windowed triggers alike.
		if (timestamp < this.Start)
		{
			return false;
		}

		// A null End leaves the window open, so every timestamp at or after Start matches. With
		// End set, End itself is excluded: Start 10:00, End 10:05 holds 10:04:59 but not 10:05.
		return !this.End.HasValue || timestamp < this.End.Value;
	}
}
