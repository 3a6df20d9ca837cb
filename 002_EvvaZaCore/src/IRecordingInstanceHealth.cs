namespace EvvaZa.Core;

/// <summary>
/// Whether a recording instance has tried to start and whether it is failing.
/// </summary>
public interface IRecordingInstanceHealth
{
    bool HasStartBeenAttempted { get; }
    bool HasFailure { get; }
    bool IsHealthy { get; }
}
