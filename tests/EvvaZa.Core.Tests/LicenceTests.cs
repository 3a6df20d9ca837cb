using System.Net;
using System.Net.Sockets;
using EvvaZa.Core;

namespace EvvaZa.Core.Tests;

/// <summary>
/// No licence key exists here and the licence host is never called: the tests go through the
/// offline files, the key's structure check and an activation whose server can't be reached.
/// </summary>
public class LicenceTests
{
    [Fact]
    public void OfflineRequestIsWrittenAndAConfirmationForAnotherDeviceIsRefused()
    {
        var manager = CustomLicenseManager.Instance;
        var folder = Path.Combine(CoreFixture.DataDirectory, "offline-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        var requestPath = Path.Combine(folder, LicenseConfirmationConstants.OfflinePrelicenseFileName);

        manager.ExportOfflineLicenseRequest(requestPath, "  front desk  ");

        var request = OfflineLicenseRequest.LoadFromFile(requestPath);
        Assert.Equal(CustomLicenseManager.GetComputerID(), request.DeviceId);
        Assert.Equal("front desk", request.ComputerName);
        Assert.Equal(CoreHelper.Version, request.SoftwareVersion);

        // not a key: the string fails the structure check, so nothing can fetch or activate it
        const string notAKey = "CONFIRMATION-FOR-ANOTHER-DEVICE";
        var confirmationPath = Path.Combine(folder, LicenseConfirmationConstants.OfflineFullLicenseFileName);
        manager.SaveOfflineLicenseConfirmation(new LicenseConfirmation("another-device", DateTime.UtcNow.AddDays(30), notAKey), confirmationPath);
        try
        {
            manager.ImportOfflineLicenseConfirmation(confirmationPath);

            Assert.Contains(manager.GetStoredLicenseConfirmations(), c => c.Confirmation.DeviceID == "another-device");
            Assert.Throws<LicenseConfirmationDeviceIdDoesNotMatchWithTheCurrentOneException>(() => manager.CheckIfLicenseConfirmationFileExistsAndValidOffline());
            Assert.False(manager.TryGetValidLicenseConfirmation(out _));
            Assert.False(manager.TryGetValidLicenseConfirmations(out var valid));
            Assert.Empty(valid!);
        }
        finally
        {
            Assert.True(manager.TryRemoveLicenseConfirmationFile(notAKey));
        }
    }

    [Theory]
    [InlineData("")]
    [InlineData("ABCD-EFGH-IJKL-MNOP")]
    [InlineData("ABCD-EFGH-IJKL-MNOP-0")]
    [InlineData("ABCD-EFGH-IJKL-MNOP-X")]
    [InlineData("ABCD-EFG-IJKL-MNOP-2")]
    [InlineData("abcd-efgh-ijkl-mnop-2")]
    [InlineData("ABC-DEF-GHI-JKL-2")]
    public void MalformedKeyIsRefusedByItsStructureCheck(string malformed)
    {
        Assert.False(LicenseKey.HasValidKeyStructure(malformed));
        Assert.Throws<LicenseKeyStructureIsWrongException>(() => new LicenseKey(malformed));
        Assert.Throws<LicenseKeyStructureIsWrongException>(() => LicenseKey.GetMaxConcurrentlyUsers(malformed));
    }

    [Fact]
    public void ActivationIsRefusedWhenTheLicenceServerCannotBeReached()
    {
        // a placeholder of the key's shape, no licence: the activation never gets an answer
        var placeholder = new LicenseKey("0000-0000-0000-0000-1");
        var manager = new UnreachableLicenceServer();

        Assert.Throws<WebServiceCanNotBeReachedException>(() => manager.ActivateOnlineAndCreateLicenseConfirmationFile(placeholder));

        Assert.Contains("/wp-json/lmfwc/v2/licenses/activate/0000-0000-0000-0000-1", manager.RequestedPaths);
        Assert.DoesNotContain(manager.GetStoredLicenseConfirmations(), c => c.Confirmation.LicenseKey == placeholder.KeyString);
        Assert.False(File.Exists(LicenseConfirmationConstants.GetLicenseConfirmationFilePath(placeholder.KeyString)));
    }

    [Fact]
    public void WithoutLicenceOnlyOneCameraIsRecorded()
    {
        CoreFixture.InitializeCore();
        var runtime = GlobalShelf.GetFromShelf<IAppRuntime>();
        runtime.ResetPersistenceObject();
        var shelved = GlobalShelf.GetFromShelf<ILicenseUsageService>();
        var shelvedEventLog = GlobalShelf.GetFromShelf<IEventLogService>();
        var eventLog = new CapturedEventLog();
        GlobalShelf.AddOrUpdateShelf<IEventLogService>(eventLog);
        using var usage = new LicenseUsageService();
        GlobalShelf.AddOrUpdateShelf<ILicenseUsageService>(usage);
        try
        {
            var entrance = AddRecordingCamera(runtime, "Entrance");
            var yard = AddRecordingCamera(runtime, "Yard");

            Assert.Equal(LicenseDefaults.FreeSlotCount, usage.LicensedSlotLimit);
            Assert.True(entrance.RecordingConfigurations.Single().ShouldCurrentlyRecord);
            Assert.False(yard.RecordingConfigurations.Single().ShouldCurrentlyRecord);
            Assert.True(usage.HasActiveSlotForDevice(entrance));
            Assert.False(usage.HasActiveSlotForDevice(yard));
            Assert.Contains(eventLog.EventLogEntries.OfType<LicenseSlotUnavailableEventLogEntry>(), e => e.Identifiers.Contains(yard.Identifier));
        }
        finally
        {
            GlobalShelf.AddOrUpdateShelf<ILicenseUsageService>(shelved);
            GlobalShelf.AddOrUpdateShelf<IEventLogService>(shelvedEventLog);
            runtime.ResetPersistenceObject();
        }
    }

    private static IDevice AddRecordingCamera(IAppRuntime runtime, string name)
    {
        var device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
        device.CustomName = name;
        var recording = GlobalShelf.GetFromShelf<IRecordingConfigurationFactory>().Create(new VideoRecordingConfiguration());
        recording.IsEnabled = true;
        device.RecordingConfigurations.Add(recording);
        runtime.Configuration.NodeHierarchy.Add(device);
        return device;
    }

    /// <summary>
    /// Keeps entries in the calling thread; the core's event log posts them to the UI dispatcher,
    /// which no test pumps.
    /// </summary>
    private sealed class CapturedEventLog : IEventLogService
    {
        public ConcurrentObservableCollection<IEventLogEntry> EventLogEntries { get; } = new();
        public void AddLogEntry(IEventLogEntry eventLogEntry) => EventLogEntries.Add(eventLogEntry);
        public void AddLogEntriesInBulk(IEnumerable<IEventLogEntry> entries) { foreach (var entry in entries) EventLogEntries.Add(entry); }
        public void ClearEventLog() => EventLogEntries.Clear();
        public void ClearEventLogBeforeDate(DateTime date) { }
        public void RemoveOldEventLogs() { }
    }

    /// <summary>
    /// Sends the licence API request, unchanged in path, to a port on 127.0.0.1 where nothing
    /// listens, instead of the fixed licence host.
    /// </summary>
    private sealed class UnreachableLicenceServer : CustomLicenseManager
    {
        private readonly int _closedPort;

        public UnreachableLicenceServer()
        {
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            _closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }

        public List<string> RequestedPaths { get; } = new();

        protected override string GetLicenseApiResponse(WebRequest request)
        {
            RequestedPaths.Add(request.RequestUri.AbsolutePath);
            return WebHelper.GetResponse(WebHelper.CreateWebRequest($"http://127.0.0.1:{_closedPort}{request.RequestUri.PathAndQuery}"))!;
        }
    }
}
