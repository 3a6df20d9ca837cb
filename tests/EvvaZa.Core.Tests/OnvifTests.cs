using System.Net.Sockets;
using EvvaZa.Core;
using OnvifDevice;

namespace EvvaZa.Core.Tests;

/// <summary>
/// The core's ONVIF jobs against the ONVIF device stand-in on 127.0.0.1 (user admin, password
/// admin123), through OnvifService and its five library wrappers.
/// </summary>
public class OnvifTests : IDisposable
{
    internal const string User = "admin";
    internal const string Password = "admin123";
    private const string StreamUrl = "rtsp://127.0.0.1:8554/cam";
    private readonly OnvifDeviceStandIn _device;

    public OnvifTests()
    {
        CoreFixture.InitializeCore();
        _device = OnvifDeviceStandIn.Start(0, User, Password, StreamUrl, discoveryPort: 0);
    }

    public void Dispose() => _device.Dispose();

    internal static DiscoveredDevice Discovered(OnvifDeviceStandIn device, string host = "127.0.0.1") => new()
    {
        DiscoveredDeviceType = DiscoveredDeviceType.ONVIF,
        IPAddress = new IPAddress(host),
        Port = new Port(device.Port.ToString()),
        OnvifServiceAddress = $"http://{host}:{device.Port}/onvif/device_service",
    };

    internal static DeviceCredentials Login(string password = Password) => new() { Username = User, Password = password };

    [Fact]
    public void ConnectionTestAcceptsTheRightPasswordAndRefusesAWrongOne()
    {
        var service = new OnvifService();

        var accepted = service.TestConnectionAndAuthorization(Discovered(_device), Login(), (Seconds)10L);
        var refused = service.TestConnectionAndAuthorization(Discovered(_device), Login("wrong"), (Seconds)10L);

        Assert.True(accepted.Data);
        Assert.Empty(accepted.Exceptions);
        Assert.False(refused.Data);
        Assert.NotEmpty(refused.Exceptions);
    }

    public static TheoryData<OnvifLibraryType> Wrappers => new()
    {
        OnvifLibraryType.SharpOnvif, OnvifLibraryType.OnvifCore, OnvifLibraryType.MictlanixOnvif, OnvifLibraryType.SolriRexOnvif, OnvifLibraryType.XiaoFengOnvif,
    };

    internal static IOnvifLibraryWrapper Wrapper(OnvifLibraryType type) => type switch
    {
        OnvifLibraryType.SharpOnvif => new SharpOnvifWrapper(),
        OnvifLibraryType.OnvifCore => new OnvifCoreWrapper(),
        OnvifLibraryType.MictlanixOnvif => new MictlanixOnvifWrapper(),
        OnvifLibraryType.SolriRexOnvif => new SolriRexOnvifWrapper(),
        _ => new XiaoFengOnvifWrapper(),
    };

    [Theory]
    [MemberData(nameof(Wrappers))]
    public void BuildsAFunctionalDeviceThroughEachWrapper(OnvifLibraryType type)
    {
        // The one wrapper stands in every slot, so the service can only build the device through it.
        var wrapper = Wrapper(type);
        var service = new OnvifService(wrapper, wrapper, wrapper, wrapper, wrapper);

        var result = service.ConnectAndGetOnvifFunctionalDevice(Discovered(_device), Login(), (Seconds)20L);

        Assert.NotNull(result.Data);
        var stream = Assert.Single(result.Data!.DeviceStreams);
        Assert.Equal(StreamUrl, stream.URL);
        Assert.Contains("GetStreamUri", _device.Calls);
        Assert.NotNull(wrapper.GetDeviceInformationAsync(Discovered(_device), Login(), (Seconds)2L).Result.Data);
    }

    [Fact]
    public void GathersTheRawDeviceInformation()
    {
        var result = new OnvifService().ConnectAndGatherAllRawDeviceInformation(Discovered(_device), Login(), (Seconds)20L);

        Assert.NotNull(result.Data);
        Assert.Contains("Profile_1", result.Data);
        Assert.Contains("GetDeviceInformation", _device.Calls);
    }

    [Fact]
    public async Task DiscoveryFindsTheDeviceAtTheConfiguredAddress()
    {
        using var device = OnvifDeviceStandIn.Start(0, User, Password, StreamUrl, discoveryPort: FreeUdpPort());
        var ini = GlobalShelf.GetFromShelf<IIniConfiguration>();
        var previous = ini.OnvifDiscoveryAddress;
        ini.OnvifDiscoveryAddress = $"127.0.0.1:{device.DiscoveryPort}";
        try
        {
            var found = new List<IDiscoveredDevice>();
            await foreach (var discovered in new OnvifService().DiscoverAsync((Seconds)2L))
            {
                found.Add(discovered);
            }

            var match = Assert.Single(found);
            Assert.Equal(device.DeviceServiceUrl, match.OnvifServiceAddress);
            Assert.Equal(device.Port.ToString(), match.Port.Value);
        }
        finally
        {
            ini.OnvifDiscoveryAddress = previous;
        }
    }

    internal static int FreeUdpPort()
    {
        using var udp = new UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0));
        return ((System.Net.IPEndPoint)udp.Client.LocalEndPoint!).Port;
    }

    [Fact]
    public async Task ReadsAndSetsTheNightMode()
    {
        var service = new OnvifService();
        var device = new Device { DiscoveredDevice = Discovered(_device), DeviceCredentials = Login() };

        var before = await service.GetNightModeAsync(device);
        var set = await service.SetNightModeAsync(device, NightMode.On);
        var after = await service.GetNightModeAsync(device);

        Assert.Equal(NightMode.Auto, before.Data);
        Assert.True(set.Data);
        Assert.Equal(NightMode.On, after.Data);
        Assert.Equal("ON", _device.State.IrCutFilter);
    }

    [Fact]
    public async Task NightModeTriesTheNextWrapperWhenOneThrowsWhileListingProfiles()
    {
        // SharpOnvif comes first in the default order; its profile listing throws here.
        var service = new OnvifService(sharpOnvifWrapper: new ProfilesThrowingWrapper());
        var device = new Device { DiscoveredDevice = Discovered(_device), DeviceCredentials = Login() };

        var mode = await service.GetNightModeAsync(device);

        Assert.Equal(NightMode.Auto, mode.Data);
    }

    [Fact]
    public async Task PtzMoveTriesTheNextWrapperWhenOneThrowsWhileListingProfiles()
    {
        var service = new OnvifService(sharpOnvifWrapper: new ProfilesThrowingWrapper());
        var device = new Device { DiscoveredDevice = Discovered(_device), DeviceCredentials = Login(), PtzSettings = new PtzDeviceSettings() };

        var moved = await service.AbsoluteMove(device, 0.5f, -0.25f, 0.5f);

        Assert.True(moved.Data);
        Assert.Equal((0.5f, -0.25f), (_device.State.Pan, _device.State.Tilt));
    }

    private sealed class ProfilesThrowingWrapper : SharpOnvifWrapper, IOnvifLibraryWrapper
    {
        public new Task<FailableReturn<IEnumerable<OnvifProfile>>> GetProfilesAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) =>
            Task.FromException<FailableReturn<IEnumerable<OnvifProfile>>>(new InvalidOperationException("profiles failed"));
    }
}
