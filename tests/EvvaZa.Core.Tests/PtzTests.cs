using EvvaZa.Core;
using OnvifDevice;

namespace EvvaZa.Core.Tests;

/// <summary>
/// PTZ jobs through the core's controller factory, sequence service, capability checks and IP
/// change monitoring, against the ONVIF device stand-in whose stream is the local RTSP source.
/// </summary>
public class PtzTests : IClassFixture<RtspSourceFixture>, IDisposable
{
    private readonly RtspSourceFixture _fixture;
    private readonly OnvifDeviceStandIn _device;
    private readonly List<IDevice> _devices = new();

    public PtzTests(RtspSourceFixture fixture)
    {
        _fixture = fixture;
        GlobalShelf.AddOrUpdateShelf<IPlatformHelper>(new PlatformHelper());
        CoreFixture.InitializeCore();
        _device = OnvifDeviceStandIn.Start(0, OnvifTests.User, OnvifTests.Password, fixture.Source.Url, discoveryPort: 0);
    }

    public void Dispose()
    {
        var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
        foreach (var device in _devices)
        {
            configuration.NodeHierarchy.Remove(device);
        }
        _device.Dispose();
    }

    private IDevice Camera(string host = "127.0.0.1", bool inConfiguration = false)
    {
        var device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
        device.CustomName = "ptz camera";
        device.DiscoveredDevice = OnvifTests.Discovered(_device, host);
        device.DeviceCredentials = OnvifTests.Login();
        device.DeviceStreams = new List<IDeviceStream> { GlobalShelf.GetFromShelf<IDeviceStreamFactory>().Create(_fixture.Source.Url.Replace("127.0.0.1", host)) };
        device.DefaultDeviceStream = device.DeviceStreams[0];
        device.PtzSettings = new PtzDeviceSettings();
        if (inConfiguration)
        {
            GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.NodeHierarchy.Add(device);
            _devices.Add(device);
        }
        return device;
    }

    private static async Task Until(Func<bool> condition, int seconds = 10)
    {
        var deadline = DateTime.UtcNow.AddSeconds(seconds);
        while (!condition() && DateTime.UtcNow < deadline)
        {
            await Task.Delay(100);
        }
        Assert.True(condition());
    }

    [Fact]
    public async Task ControllerMovesFocusesGoesHomeAndKeepsPresetsWithThumbnails()
    {
        using var controller = GlobalShelf.GetFromShelf<IPtzControllerFactory>().Create(Camera());
        var state = _device.State;

        Assert.True(await controller.AbsoluteMove(0.5f, -0.25f, 0.5f));
        Assert.Equal((0.5f, -0.25f, 0.5f), (state.Pan, state.Tilt, state.Zoom));

        var panBefore = state.Pan;
        // The core sends "left" as a positive pan step.
        Assert.True(await controller.RelativeMove(PtzDirection.Left, 0.2f, 0.2f, 1f));
        Assert.Equal(panBefore + 0.2f, state.Pan, 3);

        Assert.True(await controller.ContinuousMove(PtzDirection.Up, 0.5f));
        Assert.True(state.PtzMoving);
        Assert.True(await controller.StopPtzMovement());
        Assert.False(state.PtzMoving);

        var focusBefore = state.FocusPosition;
        Assert.True(await controller.RelativeFocusMove(FocusDirection.Far, 0.2f, 1f));
        Assert.Equal("MANUAL", state.AutoFocusMode);
        Assert.True(state.FocusPosition > focusBefore);

        Assert.True(await controller.ReturnToHomePosition());
        Assert.Equal((0f, 0f, 0f), (state.Pan, state.Tilt, state.Zoom));

        Assert.True(await controller.AbsoluteMove(-0.5f, 0.5f, 0f));
        var (saved, token, error) = await controller.SavePresetWithThumbnail("door");
        Assert.True(saved, error);
        var preset = Assert.Single(await controller.GetPresets(), p => p.Token == token);
        Assert.True(File.Exists(preset.ThumbnailPath), preset.ThumbnailPath);

        Assert.True(await controller.ReturnToHomePosition());
        Assert.True(await controller.GoToPreset("door"));
        Assert.Equal((-0.5f, 0.5f), (state.Pan, state.Tilt));

        Assert.True(await controller.RemovePreset("door"));
        Assert.DoesNotContain(state.Presets, p => p.Token == token);
    }

    [Fact]
    public async Task SequenceServiceRunsALoopSequenceOnItsTickForOneCamera()
    {
        var camera = Camera(inConfiguration: true);
        var sequence = new ActionSequence("patrol", new ActionTriggerLoop());
        sequence.Actions.Add(new PtzActionAbsoluteMove(0.75f, 0.5f, 0f));
        sequence.Actions.Add(new PtzActionWait(TimeSpan.FromMilliseconds(200)));
        camera.PtzSettings.ActionSequences.Add(sequence);

        var service = GlobalShelf.GetFromShelf<IPtzSequenceExecutionService>();
        service.StartOperations();

        // The first tick comes ten seconds after the start.
        await Until(() => _device.State.Pan == 0.75f && _device.State.Tilt == 0.5f, 25);
        Assert.True(service.IsRunning);
    }

    [Fact]
    public async Task CapabilityChecksFindPtzAndFocus()
    {
        var camera = Camera();
        var detection = await GlobalShelf.GetFromShelf<IOnvifService>().CheckPtzCapabilitiesAcrossWrappersAsync(camera, (Seconds)20L);
        Assert.True(detection.SupportsPtz);
        Assert.True(detection.SupportsFocus);

        using var controller = GlobalShelf.GetFromShelf<IPtzControllerFactory>().Create(camera);
        await controller.LoadZoomSupportAsync();
        await controller.LoadFocusSupportAsync();
        Assert.True(controller.FocusIsSupported);
    }

    [Fact]
    public async Task ZoomSupportIsCheckedAgainAfterACameraThatCouldNotBeReached()
    {
        // Nothing answers on 127.0.0.2, so the first check fails.
        var camera = Camera("127.0.0.2");
        using var controller = GlobalShelf.GetFromShelf<IPtzControllerFactory>().Create(camera);
        await controller.LoadZoomSupportAsync();
        Assert.False(controller.ZoomIsSupported);

        camera.DiscoveredDevice = OnvifTests.Discovered(_device);
        await controller.LoadZoomSupportAsync();
        Assert.True(controller.ZoomIsSupported);
    }

    [Fact]
    public async Task SetPresetReturnsTheNewPresetsTokenWhenItsNameIsAnotherPresetsToken()
    {
        using var controller = GlobalShelf.GetFromShelf<IPtzControllerFactory>().Create(Camera());
        var first = await controller.SetPreset("door");

        var second = await controller.SetPreset(first!);

        Assert.Equal(Assert.Single(_device.State.Presets, p => p.Name == first).Token, second);
    }

    [Fact]
    public async Task VisualCapabilityTestFindsNoMovementInAPictureThatPtzDoesNotChange()
    {
        // The source's picture moves only in its counter and gradient strip, outside the centre
        // that the test compares, and never follows the PTZ. One case of the matrix is run (with
        // the program's 1 s snapshot setting): the caller cancels once it is reported, and the
        // service still takes the camera back to its reference position.
        var ini = GlobalShelf.GetFromShelf<IIniConfiguration>();
        GlobalShelf.AddOrUpdateShelf<IIniConfiguration>(new ShortSnapshotIniConfiguration());
        try
        {
            var camera = Camera();
            var state = _device.State;
            using var cancel = new CancellationTokenSource();
            var reported = new List<(PtzVisualTestCaseResult Result, float Tilt)>();
            using var service = new PtzVisualCapabilityTestService();
            var progress = new ReportAtOnce(p =>
            {
                if (p.CompletedTestResult != null)
                {
                    reported.Add((p.CompletedTestResult, state.Tilt));
                    cancel.Cancel();
                }
            });

            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => service.RunAllTestsAsync(
                GlobalShelf.GetFromShelf<IOnvifService>(), GlobalShelf.GetFromShelf<IVideoBackendService>(), camera, progress, cancel.Token));

            var (result, tilt) = Assert.Single(reported);
            Assert.Equal((PtzVisualOperationType.ContinuousMove, PtzDirection.Up), (result.OperationType, result.Direction));
            // The camera did tilt up, but the picture showed no change: no movement, no signal.
            Assert.True(tilt > 0, $"tilt {tilt}");
            Assert.False(result.MovementDetected);
            Assert.Equal(0, result.SignalCount);
            // Both snapshots were taken and the accepted command was sent again on each of the two
            // retries (after the headroom pulse).
            Assert.Equal(4, _device.Calls.Count(c => c == "ContinuousMove"));
            Assert.Equal((0f, 0f, 0.5f, false), (state.Pan, state.Tilt, state.Zoom, state.PtzMoving));
        }
        finally
        {
            GlobalShelf.AddOrUpdateShelf<IIniConfiguration>(ini);
        }
    }

    private sealed class ShortSnapshotIniConfiguration : IniConfiguration
    {
        public ShortSnapshotIniConfiguration() => data["EvvaZa"]["SecondsOfTheStreamUntilASnapshotIsTaken"] = "1";
    }

    private sealed class ReportAtOnce(Action<PtzVisualCapabilityTestProgress> report) : IProgress<PtzVisualCapabilityTestProgress>
    {
        public void Report(PtzVisualCapabilityTestProgress value) => report(value);
    }

    [Fact]
    public async Task IPChangeMonitoringFollowsACameraToItsNewAddress()
    {
        // The camera was stored under 127.0.0.2; its stream answers only on 127.0.0.1.
        var camera = Camera("127.0.0.2", inConfiguration: true);
        var ini = GlobalShelf.GetFromShelf<IIniConfiguration>();
        var (onvif, rtsp) = (ini.OnvifDiscoveryEnabled, ini.RtspDiscoveryEnabled);
        ini.OnvifDiscoveryEnabled = false;
        ini.RtspDiscoveryEnabled = true;
        try
        {
            // A check already running (the one at start) makes a new one skip, so it is asked again.
            var monitor = GlobalShelf.GetFromShelf<IIPAddressChangeMonitoringService>();
            await Until(() =>
            {
                monitor.CheckForChangedIPAddresses(force: true);
                return camera.DiscoveredDevice.IPAddress.Value == "127.0.0.1";
            }, 60);
            Assert.Equal(_fixture.Source.Url, camera.DeviceStreams[0].URL);
            Assert.Equal(_device.DeviceServiceUrl, camera.DiscoveredDevice.OnvifServiceAddress);
            // The entry is posted to the dispatcher from the monitoring thread.
            var eventLog = GlobalShelf.GetFromShelf<IEventLogService>();
            await Until(() =>
            {
                CoreFixture.RunDispatcherJobs();
                return eventLog.EventLogEntries.OfType<IPAddressHasBeenChangedLogEntry>().Any(e => e.EventData!.SequenceEqual(new[] { camera.Name, "127.0.0.2", "127.0.0.1" }));
            });
        }
        finally
        {
            (ini.OnvifDiscoveryEnabled, ini.RtspDiscoveryEnabled) = (onvif, rtsp);
        }
    }
}
