namespace EvvaZa.Core;

/// <summary>
/// Re-serves a device's stream locally (go2rtc), so several consumers share one camera
/// connection.
/// </summary>
public interface IRestreamService : IDisposable
{
    bool IsRestreamActive(IDevice device);
    string GetRestreamUrl(IDevice device);
    bool ShouldBypassRestream(IDevice device);
    bool StartRestream(IDevice device);
    bool RestartRestream(IDevice device);
    void StopAllRestreams();
    int GetActiveRestreamCount();
    void ReportRecordingFailure(IDevice device, IRecordingConfiguration recordingConfiguration);
    void ReportRecordingSuccess(IDevice device, IRecordingConfiguration recordingConfiguration);
}
