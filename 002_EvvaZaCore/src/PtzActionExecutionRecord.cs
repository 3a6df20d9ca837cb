/*
 * Result of running one action: identity, name, outcome, error and timing.
 */
namespace EvvaZa.Core;

public record PtzActionExecutionRecord(
    Guid ActionIdentifier,
    string ActionName,
    bool Succeeded,
    string? ErrorMessage,
    DateTimeOffset StartedAt,
    DateTimeOffset CompletedAt);
