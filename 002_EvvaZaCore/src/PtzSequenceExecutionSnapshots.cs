/*
 * Immutable records listing, per camera device, its sequence executions with timing and running
 * state.
 */
namespace EvvaZa.Core;

public sealed record PtzSequenceExecutionCameraSnapshot(
    Guid DeviceIdentifier,
    string DeviceName,
    IReadOnlyList<PtzSequenceExecutionItemSnapshot> Sequences);

/// <summary>
/// CompletedAtUtc may be null, unlike StartedAtUtc.
/// </summary>
public sealed record PtzSequenceExecutionItemSnapshot(
    Guid ExecutionIdentifier,
    Guid SequenceIdentifier,
    string SequenceName,
    DateTimeOffset StartedAtUtc,
    DateTimeOffset? CompletedAtUtc,
    bool IsRunning);
