using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core;

/// <summary>
/// Describes the aggregate result of one configured-time evaluation pass.
/// </summary>
/// <param name="EvaluatedAt">Local configured timestamp that was evaluated.</param>
/// <param name="ExecutedSequences">Sequences that were scheduled by the pass.</param>
	public record class PtzSequenceSchedulerResult(
	DateTimeOffset EvaluatedAt,
	IReadOnlyList<SequenceExecutionResult> ExecutedSequences);

/// <summary>
/// Describes the result of executing one scheduled PTZ sequence.
/// </summary>
/// <param name="SequenceIdentifier">Stable identifier of the executed sequence.</param>
/// <param name="SequenceName">Display name copied from the sequence model.</param>
/// <param name="Actions">Per-action execution results in execution order.</param>
/// <param name="StartedAt">Local configured timestamp at which execution started.</param>
/// <param name="CompletedAt">Local configured timestamp at which execution completed.</param>
/// <param name="Succeeded">Whether the sequence completed without an error.</param>
/// <param name="Error">Error that stopped the sequence, when applicable.</param>
	public record class SequenceExecutionResult(
	Guid SequenceIdentifier,
	string SequenceName,
	IReadOnlyList<PtzActionExecutionRecord> Actions,
	DateTimeOffset StartedAt,
	DateTimeOffset CompletedAt,
	bool Succeeded,
	Exception Error);
