using System.Collections.Concurrent;
using System.Collections.Generic;

namespace EvvaZa.Core;

/// <summary>
/// Immutable snapshot of document PTZ sequence execution settings.
/// </summary>
/// <param name="Cameras">Enabled cameras with trigger assignments.</param>
public sealed record class PtzSequenceExecutionSnapshot(
	IReadOnlyList<PtzSequenceExecutionCameraSnapshot> Cameras)
{
	/// <summary>
	/// Empty snapshot used when document PTZ sequence settings are unavailable.
	/// </summary>
	public static readonly PtzSequenceExecutionSnapshot Empty = new([]);
}
