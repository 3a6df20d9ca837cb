using System.Diagnostics;
using System.Net.Sockets;
using EvvaZa.Core;
using OnvifDevice;

namespace EvvaZa.Core.Tests;

/// <summary>
/// One local RTSP test source (H.264/AAC) for all recording tests.
/// </summary>
public sealed class RtspSourceFixture : IDisposable
{
    public RtspTestSource Source { get; } = RtspTestSource.Start();

    public void Dispose() => Source.Dispose();
}

/// <summary>
/// Recording jobs of the core on the local RTSP source, through the core's own classes, with the
/// platform helper on the shelf and recording instances started without delay.
/// </summary>
public class RecordingTests : IClassFixture<RtspSourceFixture>, IDisposable
{
    private readonly RtspSourceFixture _fixture;
    private readonly IIniConfiguration _previousIni;
    private readonly List<IDevice> _devices = new();

    public RecordingTests(RtspSourceFixture fixture)
    {
        _fixture = fixture;
        GlobalShelf.AddOrUpdateShelf<IPlatformHelper>(new PlatformHelper());
        CoreFixture.InitializeCore();
        _previousIni = GlobalShelf.GetFromShelf<IIniConfiguration>();
        GlobalShelf.AddOrUpdateShelf<IIniConfiguration>(new ImmediateIniConfiguration());
    }

    public void Dispose()
    {
        var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
        foreach (var device in _devices)
        {
            configuration.NodeHierarchy.Remove(device);
        }
        GlobalShelf.AddOrUpdateShelf<IIniConfiguration>(_previousIni);
    }

    /// <summary>
    /// The shipped INI defaults wait 10 s before the first heartbeat; the tests start at once.
    /// </summary>
    private sealed class ImmediateIniConfiguration : IniConfiguration
    {
        public ImmediateIniConfiguration()
        {
            data["EvvaZa"]["ServiceStartupDelaySeconds"] = "0";
            data["EvvaZa"]["TimeBetweenReconnectionAttemptsInSeconds"] = "20";
            data["EvvaZa"]["SecondsOfTheStreamUntilASnapshotIsTaken"] = "1";
        }
    }

    private IDevice AddDevice(string url, ISpecificRecordingConfiguration specific, out IRecordingConfiguration recordingConfiguration)
    {
        var device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
        device.CustomName = "test camera";
        device.DeviceStreams = new List<IDeviceStream> { GlobalShelf.GetFromShelf<IDeviceStreamFactory>().Create(url) };
        device.DefaultDeviceStream = device.DeviceStreams[0];
        recordingConfiguration = GlobalShelf.GetFromShelf<IRecordingConfigurationFactory>().Create(specific);
        recordingConfiguration.IsEnabled = true;
        device.RecordingConfigurations.Add(recordingConfiguration);
        GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.NodeHierarchy.Add(device);
        _devices.Add(device);
        return device;
    }

    private static RecordingSettingWeekdayAndTime AllDay(params DayOfWeek[] days) => new()
    {
        ActiveWeekdays = new(days),
        StartTime = TimeSpan.Zero,
        EndTime = TimeSpan.FromHours(24),
    };

    private static string[] WaitForFiles(string folder, string pattern, int count, TimeSpan timeout)
    {
        var stopwatch = Stopwatch.StartNew();
        string[] files;
        do
        {
            Thread.Sleep(250);
            files = Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).Where(f => !Path.GetFileName(f).StartsWith('.') && new FileInfo(f).Length > 0).OrderBy(f => f).ToArray() : [];
        }
        while (files.Length < count && stopwatch.Elapsed < timeout);
        return files;
    }

    private static string Probe(string file, string entries)
    {
        using var process = Process.Start(new ProcessStartInfo("ffprobe", $"-v error -show_entries {entries} -of csv=p=0 \"{file}\"") { RedirectStandardOutput = true })!;
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output.Trim();
    }

    private static double Duration(string file) =>
        double.Parse(Probe(file, "format=duration"), System.Globalization.CultureInfo.InvariantCulture);

    [Theory]
    [InlineData("copy", "h264")]
    [InlineData("mpeg4", "mpeg4")]
    public void VideoRecordingWritesSegmentsOfTheConfiguredLengthAndCodec(string videoCodec, string expectedCodec)
    {
        var video = new VideoRecordingConfiguration();
        video.RecordingSettings.Add(new RecordingSettingLengthPerSegment((Seconds)(long)1));
        video.RecordingSettings.Add(new RecordingSettingVideoCodec { VideoCodec = videoCodec });
        video.RecordingSettings.Add(AllDay(Enum.GetValues<DayOfWeek>()));
        var device = AddDevice(_fixture.Source.Url, video, out var recordingConfiguration);

        using var instance = new VideoRecordingInstance(device, recordingConfiguration);
        // The newest segment is still being written; the first one starts wherever the stream was.
        var files = WaitForFiles(instance.TempDirectoryPath, "*", 3, TimeSpan.FromSeconds(25));
        Assert.True(instance.IsProcessRunning);
        Assert.True(files.Length >= 3, $"segments: {files.Length}");

        Assert.Equal(expectedCodec, Probe(files[1], "stream=codec_name").Split('\n')[0].Trim());
        Assert.InRange(Duration(files[1]), 0.5, 2.2);
    }

    [Fact]
    public void VideoRecordingOutsideTheWeekDayScheduleStartsNothing()
    {
        var video = new VideoRecordingConfiguration();
        var otherDays = Enum.GetValues<DayOfWeek>().Where(day => day != DateTime.Now.DayOfWeek).ToArray();
        video.RecordingSettings.Add(AllDay(otherDays));
        var device = AddDevice(_fixture.Source.Url, video, out var recordingConfiguration);

        Assert.False(recordingConfiguration.ShouldCurrentlyRecord);
        using var instance = new VideoRecordingInstance(device, recordingConfiguration);
        var files = WaitForFiles(instance.TempDirectoryPath, "*", 1, TimeSpan.FromSeconds(4));
        Assert.False(instance.IsProcessRunning);
        Assert.Empty(files);
    }

    [Fact]
    public void SingleImageRecordingTakesSnapshotsAtTheInterval()
    {
        var singleImage = new SingleImageRecordingConfiguration();
        singleImage.RecordingSettings.Add(new RecordingSettingOnlyEveryXSecond { IntervalInSeconds = 1 });
        var device = AddDevice(_fixture.Source.Url, singleImage, out var recordingConfiguration);

        using var instance = new SingleImageRecordingInstance(device, recordingConfiguration);
        var files = WaitForFiles(instance.TempDirectoryPath, "*.jpeg", 2, TimeSpan.FromSeconds(25));
        Assert.True(files.Length >= 2, $"snapshots: {files.Length}");
        Assert.Equal("mjpeg,640,480", Probe(files[0], "stream=codec_name,width,height"));
    }

    [Fact]
    public void AudioOnlyRecordingWritesAudioSegments()
    {
        var audio = new OnlyAudioRecordingConfiguration();
        audio.RecordingSettings.Add(new RecordingSettingLengthPerSegment((Seconds)(long)1));
        var device = AddDevice(_fixture.Source.Url, audio, out var recordingConfiguration);

        using var instance = new AudioRecordingInstance(device, recordingConfiguration);
        var files = WaitForFiles(instance.TempDirectoryPath, "*", 2, TimeSpan.FromSeconds(25));
        Assert.True(files.Length >= 2, $"segments: {files.Length}");
        Assert.Equal(new[] { "audio" }, Probe(files[1], "stream=codec_type").Split('\n', StringSplitOptions.RemoveEmptyEntries).Distinct());
    }

    [Fact]
    public void AudioOnlyRecordingWithTheWavCodecWritesWavSegments()
    {
        var audio = new OnlyAudioRecordingConfiguration();
        audio.RecordingSettings.Add(new RecordingSettingLengthPerSegment((Seconds)(long)1));
        // "wav" is a stored codec name that AudioCodecTypeNamedContainer maps to WAV.
        audio.RecordingSettings.Add(new RecordingSettingAudioCodec("wav"));
        var device = AddDevice(_fixture.Source.Url, audio, out var recordingConfiguration);

        using var instance = new AudioRecordingInstance(device, recordingConfiguration);
        var files = WaitForFiles(instance.TempDirectoryPath, "*.wav", 2, TimeSpan.FromSeconds(25));
        Assert.True(files.Length >= 2, $"segments: {files.Length}");
        Assert.Equal("pcm_s16le", Probe(files[1], "stream=codec_name"));
    }

    [Fact]
    public void WeekdayCheckboxesShowTheActiveWeekdays()
    {
        var setting = AllDay(DayOfWeek.Monday, DayOfWeek.Friday);

        Assert.Equal(new[] { DayOfWeek.Monday, DayOfWeek.Friday }, setting.AllWeekdays.Where(day => day.IsSelected).Select(day => day.EmbeddedEnum));
    }

    [Fact]
    public void ReadingTheSelectedFileNameModeRaisesNoChange()
    {
        // FixedName is offered only for photo configurations, so without a parent there is no
        // matching option.
        var setting = new RecordingSettingFileNameCustomization { NameMode = FileNameMode.FixedName };
        var raised = new List<string?>();
        setting.PropertyChanged += (_, e) => raised.Add(e.PropertyName);

        _ = setting.SelectedNameModeOption;
        Assert.Empty(raised);
    }

    [Fact]
    public void ConnectionTestAndDurationProbe()
    {
        var backend = GlobalShelf.GetFromShelf<IVideoBackendService>();
        var online = AddDevice(_fixture.Source.Url, new VideoRecordingConfiguration(), out _);
        var offline = AddDevice($"rtsp://127.0.0.1:{FreePort()}/cam", new VideoRecordingConfiguration(), out _);

        Assert.True(backend.TestConnectionWithFFmpeg(online));
        Assert.True(online.WasOnlineInLastTest);
        Assert.False(backend.TestConnectionWithFFmpeg(offline));
        Assert.False(offline.WasOnlineInLastTest);

        var clip = MakeClip(3);
        Assert.Equal(3, backend.GetVideoOrAudioDurationInSeconds(clip));
    }

    [Fact]
    public void RestreamServesTheDeviceStreamThroughGo2rtc()
    {
        var restream = GlobalShelf.GetFromShelf<IRestreamService>();
        var device = AddDevice(_fixture.Source.Url, new VideoRecordingConfiguration(), out _);
        device.UseRestream = true;
        device.RestreamPort = FreePort();
        try
        {
            Assert.True(restream.StartRestream(device));
            Assert.True(restream.IsRestreamActive(device));
            Assert.Equal($"rtsp://127.0.0.1:{device.RestreamPort}/restream", restream.GetRestreamUrl(device));
            Assert.Equal("h264,video\naac,audio", Probe(restream.GetRestreamUrl(device), "stream=codec_name,codec_type"));
            Assert.True(GlobalShelf.GetFromShelf<IVideoBackendService>().TestConnectionWithFFmpeg(device));
        }
        finally
        {
            restream.StopAllRestreams();
        }
        Assert.False(restream.IsRestreamActive(device));
    }

    [Fact]
    public void ExportSingleRangeAndConcatenated()
    {
        var export = GlobalShelf.GetFromShelf<IRecordingExportService>();
        var first = MakeClip(3);
        var second = MakeClip(2);
        var folder = Path.GetDirectoryName(first)!;

        var single = export.ExportSingle(first, Path.Combine(folder, "single.mkv"));
        Assert.True(single.Success, single.FFmpegError);
        Assert.InRange(Duration(single.OutputPath), 2.8, 3.3);

        var range = export.ExportRange(new[] { new RecordingExportSegment(first, 1.0, null), new RecordingExportSegment(second, null, 1.0) }, Path.Combine(folder, "range.mkv"));
        Assert.True(range.Success, range.FFmpegError);
        Assert.InRange(Duration(range.OutputPath), 2.7, 3.4);

        var joined = export.ExportConcatenated(new[] { first, second }, Path.Combine(folder, "joined.mkv"));
        Assert.True(joined.Success, joined.FFmpegError);
        Assert.InRange(Duration(joined.OutputPath), 4.8, 5.4);
    }

    private static string MakeClip(int seconds)
    {
        var folder = Path.Combine(CoreFixture.DataDirectory, "clips");
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".mkv");
        using var process = Process.Start(new ProcessStartInfo("ffmpeg",
            $"-v error -f lavfi -i testsrc=size=320x240:rate=10 -f lavfi -i sine=frequency=440 -t {seconds} -c:v libx264 -preset ultrafast -g 10 -c:a aac \"{path}\""))!;
        process.WaitForExit();
        return path;
    }

    private static int FreePort()
    {
        using var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        return ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
    }
}
