namespace EvvaZa.Core;

/// <summary>
/// The FFmpeg work of the core: recording processes, snapshots, connection tests and duration
/// probes.
/// </summary>
public interface IVideoBackendService
{
    IProcessHolder? StartVideoRecordingProcess(IDevice device, IDeviceStream deviceStream,
        IRecordingConfiguration recordingConfiguration, IVideoRecordingConfiguration videoRecordingConfiguration,
        string outputNamePrefix, string outputFolder, bool addEvvaZaWatermark = false);
    IProcessHolder? StartAudioRecordingProcess(IDevice device, IDeviceStream deviceStream,
        IRecordingConfiguration recordingConfiguration, IOnlyAudioRecordingConfiguration audioRecordingConfiguration,
        string outputNamePrefix, string outputFolder);
    Task<string?> TakeSnapshotAndSaveAsync(IDevice device, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false);
    bool GetLiveSnapshot(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false);
    bool GetLiveBitmapSnapshot(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false);
    bool GetLiveBitmapSnapshot25PercentResolution(IDevice device, IDeviceStream deviceStream, string outputFilePath, IRecordingConfiguration? recordingConfiguration = null, bool addEvvaZaWatermark = false);
    bool TestConnectionWithFFmpeg(IDevice device, bool forceDirectConnectionWithoutRestream = false);
    int GetVideoOrAudioDurationInSeconds(string filePath);
}
