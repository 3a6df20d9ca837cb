using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using OnvifDevice;
using SolriRex.Onvif;
using SolriRex.Onvif.Discovery;
using SolriRex.Onvif.Imaging;
using SolriRex.Onvif.Media;
using SolriRex.Onvif.Media2;
using SolriRex.Onvif.PTZ;

namespace SolriRex.Onvif.Tests;

/// <summary>The clients against the ONVIF device stand-in on 127.0.0.1.</summary>
public sealed class OnvifClientTests : IDisposable
{
    const string User = "admin";
    const string Password = "secret-pw";
    const string Rtsp = "rtsp://127.0.0.1:8554/cam";
    readonly OnvifDeviceStandIn _device = OnvifDeviceStandIn.Start(0, User, Password, Rtsp, discoveryPort: 0);

    public void Dispose() => _device.Dispose();

    async Task<OnvifClient> ConnectAsync(string password = Password)
    {
        var client = new OnvifClient(new OnvifClientOptions { Host = "127.0.0.1", Port = _device.Port, UserName = User, Password = password });
        await client.ConnectAsync();
        return client;
    }

    [Fact]
    public async Task Connect_reads_device_information_and_capabilities()
    {
        using var client = await ConnectAsync();

        Assert.Equal("StandIn", client.DeviceInformation.Manufacturer);
        Assert.Equal("StandInCam", client.DeviceInformation.Model);
        Assert.Equal(_device.State.ServiceUrl(OnvifDeviceState.Trt), client.Capabilities.Media.XAddr);
        Assert.Equal(_device.State.ServiceUrl(OnvifDeviceState.Tptz), client.Capabilities.PTZ.XAddr);
        Assert.Equal(_device.State.ServiceUrl(OnvifDeviceState.Timg), client.Capabilities.Imaging.XAddr);
        Assert.Equal(_device.State.ServiceUrl(OnvifDeviceState.Tr2), client.GetServiceAddress(OnvifClient.Media2Namespace));
    }

    [Fact]
    public async Task Wrong_password_is_refused()
    {
        var ex = await Assert.ThrowsAsync<FaultException>(() => ConnectAsync("wrong"));
        Assert.Contains("not Authorized", ex.Message);
        // The first refused call ends the connect: nothing else is asked.
        Assert.Equal(new[] { "GetDeviceInformation", "Fault:Sender not Authorized" }, _device.Calls);
    }

    [Fact]
    public async Task Profiles_and_stream_uri()
    {
        using var client = await ConnectAsync();
        using var media = new MediaClient(client.ClientFactory, client.Capabilities.Media.XAddr);

        var profile = Assert.Single((await media.GetProfilesAsync()).Profiles);
        Assert.Equal(OnvifDeviceState.ProfileToken, profile.token);
        Assert.Equal(OnvifDeviceState.VideoSourceToken, profile.VideoSourceConfiguration.SourceToken);
        Assert.Equal(640, profile.VideoEncoderConfiguration.Resolution.Width);
        Assert.NotNull(profile.PTZConfiguration);
        Assert.Equal(Rtsp, await media.QuickOnvif_GetStreamUriAsync(profile.token, true));
    }

    [Fact]
    public async Task Media2_profiles_stream_uri_and_encoder_configuration_round_trip()
    {
        using var client = await ConnectAsync();
        using var media2 = new Media2Client(client);

        var profile = Assert.Single((await media2.GetProfilesAsync(null, new[] { "All" })).Profiles);
        Assert.Equal(15f, profile.Configurations.VideoEncoder.RateControl.FrameRateLimit);
        Assert.Equal(Rtsp, (await media2.GetStreamUriAsync("RTSP", profile.token)).Uri);

        var options = Assert.Single((await media2.GetVideoEncoderConfigurationOptionsAsync(null, profile.token)).Options);
        Assert.Equal("H264", options.Encoding);
        Assert.Equal(new[] { 1, 300 }, options.GovLengthRange);
        Assert.Contains(25f, options.FrameRatesSupported);
        Assert.Equal(16384, options.BitrateRange.Max);

        var current = (await media2.GetVideoEncoderConfigurationsAsync(null, profile.token)).Configurations.First();
        current.Resolution = new VideoResolution2 { Width = 1280, Height = 720 };
        current.GovLength = 60;
        current.GovLengthSpecified = true;
        await media2.SetVideoEncoderConfigurationAsync(current);

        Assert.Equal((1280, 720, 60, "Main"), (_device.State.Width, _device.State.Height, _device.State.GovLength, _device.State.H264Profile));
    }

    [Fact]
    public async Task Ptz_move_and_preset_set_goto_remove()
    {
        using var client = await ConnectAsync();
        using var ptz = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);
        const string profile = OnvifDeviceState.ProfileToken;

        await ptz.QuickOnvif_ContinuousMoveAsync(profile, new PTZSpeed { PanTilt = new Vector2D { x = 0.5f, y = 0 } }, null);
        Assert.True(_device.State.PtzMoving);
        await ptz.QuickOnvif_StopAsync(profile, true, true);
        Assert.False(_device.State.PtzMoving);

        await ptz.QuickOnvif_AbsoluteMoveAsync(profile, new PTZVector { PanTilt = new Vector2D { x = 0.5f, y = -0.25f }, Zoom = new Vector1D { x = 0.2f } }, null);
        var token = (await ptz.SetPresetAsync(new SetPresetRequest { ProfileToken = profile, PresetName = "Gate" })).PresetToken;
        await ptz.QuickOnvif_RelativeMoveAsync(profile, new PTZVector { PanTilt = new Vector2D { x = -0.5f, y = 0.5f } }, null);
        Assert.Equal((0f, 0.25f), (_device.State.Pan, _device.State.Tilt));

        await ptz.GotoPresetAsync(profile, token, null);
        Assert.Equal((0.5f, -0.25f, 0.2f), (_device.State.Pan, _device.State.Tilt, _device.State.Zoom));
        var preset = Assert.Single((await ptz.GetPresetsAsync(profile)).Preset);
        Assert.Equal(("Gate", 0.5f), (preset.Name, preset.PTZPosition.PanTilt.x));

        await ptz.RemovePresetAsync(profile, token);
        Assert.Empty((await ptz.GetPresetsAsync(profile)).Preset);
    }

    [Fact]
    public async Task Imaging_settings_round_trip()
    {
        using var client = await ConnectAsync();
        using var imaging = new ImagingPortClient(client);
        const string source = OnvifDeviceState.VideoSourceToken;

        var settings = await imaging.GetImagingSettingsAsync(source);
        Assert.Equal((50f, IrCutFilterMode.AUTO, AutoFocusMode.AUTO), (settings.Brightness, settings.IrCutFilter, settings.Focus.AutoFocusMode));
        settings.Brightness = 70;
        settings.IrCutFilter = IrCutFilterMode.ON;
        settings.Focus.AutoFocusMode = AutoFocusMode.MANUAL;
        await imaging.SetImagingSettingsAsync(source, settings, true);

        var again = await imaging.GetImagingSettingsAsync(source);
        Assert.Equal((70f, IrCutFilterMode.ON, AutoFocusMode.MANUAL, 0.5f), (again.Brightness, again.IrCutFilter, again.Focus.AutoFocusMode, again.Focus.DefaultSpeed));
        Assert.Equal(50f, again.Contrast);

        Assert.NotNull((await imaging.GetMoveOptionsAsync(source)).Relative);
        await imaging.MoveAsync(source, new FocusMove { Relative = new RelativeFocus { Distance = 0.25f } });
        Assert.Equal(0.75f, _device.State.FocusPosition);
    }

    [Fact]
    public async Task Discovery_finds_the_device()
    {
        var port = FreeUdpPort();
        using var device = OnvifDeviceStandIn.Start(0, User, Password, Rtsp, discoveryPort: port);
        Assert.Equal(port, device.DiscoveryPort);

        var found = await new DiscoveryController2(TimeSpan.FromSeconds(1), new IPEndPoint(IPAddress.Loopback, port)).RunDiscovery();

        var match = Assert.Single(found);
        Assert.Equal(device.DeviceServiceUrl, Assert.Single(match.ServiceAddresses));
        Assert.Equal("127.0.0.1", match.EndPointAddress);
    }

    static int FreeUdpPort()
    {
        using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)udp.Client.LocalEndPoint!).Port;
    }
}
