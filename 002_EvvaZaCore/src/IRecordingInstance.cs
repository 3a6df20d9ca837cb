namespace EvvaZa.Core;

/// <summary>
/// One running recording of one recording configuration of one device.
/// </summary>
public interface IRecordingInstance : IDisposable
{
    IDevice Device { get; }
    IRecordingConfiguration RecordingConfiguration { get; }
    bool IsProcessRunning { get; }
}
