namespace EvvaZa.Core;

/// <summary>
/// Collects device, storage and process figures and logs them every few minutes once started.
/// </summary>
public interface IStatisticsService
{
    bool IsRunning { get; }

    void StartOperations();

    void StopOperations();

    StatisticsSnapshot CollectStatistics();

    double CalculateRecordedBytesPerHour();

    double CalculateTransferredBytesPerHour();

    ProcessMetricsResult CollectProcessMetrics();
}
