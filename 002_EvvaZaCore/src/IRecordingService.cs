namespace EvvaZa.Core;

/// <summary>
/// Starts and stops the recording instances of all enabled recording configurations.
/// </summary>
public interface IRecordingService : IDisposable
{
    void StartOperations();
    IRecordingInstance? GetRecordingInstance(IDevice device, IRecordingConfiguration recordingConfiguration);
    void StopAndRemoveRecordingInstance(IDevice device);
}
