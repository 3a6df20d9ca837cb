/*
 * Carries per-hour recorded and transferred byte rates with the hours they span.
 */
namespace EvvaZa.Core;

public record FileStatisticsRateResult(
    double RecordedBytesPerHour,
    double TransferredBytesPerHour,
    double HoursSpan);
