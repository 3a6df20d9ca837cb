using System.Diagnostics;
using Renci.SshNet;

namespace EvvaZa.Core.Tests;

/// <summary>
/// The storage chain as CoreInitializer puts it on the shelf: a recorded file in a recording's temp
/// folder becomes a stored file, goes to each kind of target storage, is listed back from a target,
/// and is removed there by retention.
/// </summary>
public class StorageTests : IDisposable
{
    private readonly IIniConfiguration _previousIni;
    private readonly StorageIniConfiguration _ini = new();
    private readonly List<IDevice> _devices = new();
    private readonly List<string> _folders = new();

    public StorageTests()
    {
        CoreFixture.InitializeCore();
        _previousIni = GlobalShelf.GetFromShelf<IIniConfiguration>();
        GlobalShelf.AddOrUpdateShelf<IIniConfiguration>(_ini);
    }

    public void Dispose()
    {
        var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
        foreach (var device in _devices)
        {
            configuration.NodeHierarchy.Remove(device);
        }

        foreach (var folder in _folders)
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        GlobalShelf.AddOrUpdateShelf<IIniConfiguration>(_previousIni);
    }

    private sealed class StorageIniConfiguration : IniConfiguration
    {
        public StorageIniConfiguration()
        {
            data["EvvaZa"]["ServiceStartupDelaySeconds"] = "0";
            data["EvvaZa"]["TargetStorageTimeoutSeconds"] = "120";
        }
    }

    /// <summary>SSH.NET's client on the server's own port; the handler's client is otherwise its own.</summary>
    private sealed class SftpOnPort : StorageHandlerSFTP
    {
        public int Port { get; init; }

        protected override SftpClient CreateClient(int timeoutSeconds) => new(Host, Port, User, (string)Password);
    }

    private string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "evvaza-storage-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        _folders.Add(folder);
        return folder;
    }

    private (IRecordingConfiguration RecordingConfiguration, ITargetStorage Target, string TempFolder) AddRecording(IStorageHandler handler, params IRecordingSetting[] settings)
    {
        var device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
        device.CustomName = "storage test camera";
        var video = new VideoRecordingConfiguration();
        foreach (var setting in settings)
        {
            video.RecordingSettings.Add(setting);
        }

        var recordingConfiguration = GlobalShelf.GetFromShelf<IRecordingConfigurationFactory>().Create(video);
        var target = GlobalShelf.GetFromShelf<ITargetStorageFactory>().Create(handler);
        target.IsEnabled = true;
        recordingConfiguration.TargetStorages.Add(target);
        device.RecordingConfigurations.Add(recordingConfiguration);
        GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.NodeHierarchy.Add(device);
        _devices.Add(device);
        string tempFolder = Path.Combine(CoreHelper.TempDirectoryPath, RecordingServiceHelper.GetCompositeIdentifier(device, recordingConfiguration));
        Directory.CreateDirectory(tempFolder);
        _folders.Add(tempFolder);
        return (recordingConfiguration, target, tempFolder);
    }

    /// <summary>A finished segment as the recording leaves it: time-stamped name, last written a minute ago.</summary>
    private static byte[] WriteRecording(string folder, DateTime start, int size, string extension = ".ts")
    {
        var bytes = new byte[size];
        Random.Shared.NextBytes(bytes);
        string path = Path.Combine(folder, start.ToString("yyyy-MM-dd_HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture) + extension);
        File.WriteAllBytes(path, bytes);
        File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(-1));
        return bytes;
    }

    private static IStoredFile StoredFileOf(IRecordingConfiguration recordingConfiguration)
    {
        GlobalShelf.GetFromShelf<IFileSynchronizationTempFoldersToStoredFilesService>().SynchronizeTempFoldersToStoredFiles();
        return GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.StoredRecordingFiles
            .Single(sf => sf.RecordingConfigurationIdentifier == recordingConfiguration.Identifier);
    }

    /// <summary>Triggers the stored files service until the file's process on the target says Success.</summary>
    private static IStoredFile TransferToTarget(IRecordingConfiguration recordingConfiguration, ITargetStorage target)
    {
        var storedFile = StoredFileOf(recordingConfiguration);
        var service = GlobalShelf.GetFromShelf<IFileSynchronizationStoredFilesToTargetStoragesService>();
        var stopwatch = Stopwatch.StartNew();
        while (stopwatch.Elapsed < TimeSpan.FromSeconds(60))
        {
            service.TriggerSynchronization();
            Thread.Sleep(300);
            var process = storedFile.TargetStorageFileProcesses.FirstOrDefault(p => p.TargetStorage.Identifier == target.Identifier);
            if (process?.State == TargetStorageFileProcessState.Success)
            {
                return storedFile;
            }
        }

        var state = storedFile.TargetStorageFileProcesses.FirstOrDefault(p => p.TargetStorage.Identifier == target.Identifier)?.State;
        throw new Xunit.Sdk.XunitException($"'{storedFile.FileName}' did not reach '{target.Name}' ({state?.ToString() ?? "no process"})");
    }

    [Fact]
    public void TempFolderFilesBecomeStoredFiles()
    {
        var (recordingConfiguration, _, tempFolder) = AddRecording(new StorageHandlerFilesystemPath { BasePath = NewFolder() });
        var start = new DateTime(2025, 3, 4, 5, 6, 7);
        WriteRecording(tempFolder, start, 1234);
        // The recorder's segment list next to the segments is not a recording.
        File.WriteAllText(RecordingSegmentListHelper.GetSegmentListFilePath(tempFolder), "x");

        var storedFile = StoredFileOf(recordingConfiguration);

        Assert.Equal("2025-03-04_05-06-07.ts", storedFile.FileName);
        Assert.IsType<VideoStoredFile>(storedFile);
        Assert.Equal(1234, storedFile.Size.Value);
        Assert.Equal(start, storedFile.CreatedAt);
        Assert.Equal(recordingConfiguration, storedFile.GetRecordingConfiguration());

        // A file gone from the temp folder leaves the stored files on the next pass.
        File.Delete(storedFile.FilePath);
        GlobalShelf.GetFromShelf<IFileSynchronizationTempFoldersToStoredFilesService>().SynchronizeTempFoldersToStoredFiles();
        Assert.DoesNotContain(storedFile, GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.StoredRecordingFiles);
    }

    [Fact]
    public void LocalRecordingsPastTheRetentionAreDeletedWithAnEventLogEntry()
    {
        var (recordingConfiguration, _, tempFolder) = AddRecording(new StorageHandlerFilesystemPath { BasePath = NewFolder() });
        WriteRecording(tempFolder, DateTime.Now.AddDays(-3), 10);
        WriteRecording(tempFolder, DateTime.Now.AddMinutes(-5), 10);
        var service = GlobalShelf.GetFromShelf<IFileSynchronizationTempFoldersToStoredFilesService>();
        var storedFiles = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.StoredRecordingFiles;
        service.SynchronizeTempFoldersToStoredFiles();
        var old = storedFiles.Single(sf => sf.RecordingConfigurationIdentifier == recordingConfiguration.Identifier && sf.CreatedAt < DateTime.Now.AddDays(-2));

        recordingConfiguration.SpecificRecordingConfiguration!.RecordingSettings.Add(
            new RecordingSettingKeepOnlyForXAmountOfTime { Amount = 1, TimeUnit = RecordingSettingKeepOnlyForXAmountOfTime.TimeUnitType.Days });
        service.SynchronizeTempFoldersToStoredFiles();
        CoreFixture.RunDispatcherJobs();

        Assert.False(File.Exists(old.FilePath));
        Assert.DoesNotContain(old, storedFiles);
        Assert.Single(storedFiles, sf => sf.RecordingConfigurationIdentifier == recordingConfiguration.Identifier);
        Assert.Single(Directory.GetFiles(tempFolder));
        var entry = Assert.Single(GlobalShelf.GetFromShelf<IEventLogService>().EventLogEntries, e => e.Identifiers?.Contains(recordingConfiguration.Identifier) == true);
        Assert.IsType<RecordingFileDeletedDueToRetentionEventLogEntry>(entry);
        Assert.Contains(old.FileName, entry.EventText);
        Assert.Contains("storage test camera", entry.EventText);
        Assert.Contains(recordingConfiguration.Name, entry.EventText);
    }

    [Fact]
    public void StoredFileIsCopiedToAFilesystemTarget()
    {
        string targetFolder = NewFolder();
        var (recordingConfiguration, target, tempFolder) = AddRecording(new StorageHandlerFilesystemPath { BasePath = targetFolder });
        var bytes = WriteRecording(tempFolder, DateTime.Now.AddMinutes(-2), 50_000);

        var storedFile = TransferToTarget(recordingConfiguration, target);

        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(targetFolder, storedFile.FileName)));
        // The upload went to a .partial name first and was renamed.
        Assert.Single(Directory.GetFiles(targetFolder, "*.ts*"));
    }

    [Fact]
    public void StoredFileIsUploadedToVsftpd()
    {
        using var server = StorageServer.StartFtp();
        var (recordingConfiguration, target, tempFolder) = AddRecording(new StorageHandlerFTP
        {
            Host = "127.0.0.1",
            Port = server.Port,
            User = StorageServer.User,
            Password = new SecretString(StorageServer.Password),
            RemotePath = server.DataFolder,
        });
        var bytes = WriteRecording(tempFolder, DateTime.Now.AddMinutes(-2), 40_000);

        var storedFile = TransferToTarget(recordingConfiguration, target);

        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(server.DataFolder, storedFile.FileName)));
    }

    [Fact]
    public void StoredFileIsUploadedToOpensshSftp()
    {
        using var server = StorageServer.StartSftp();
        var handler = new SftpOnPort
        {
            Host = "127.0.0.1",
            Port = server.Port,
            User = StorageServer.User,
            Password = new SecretString(StorageServer.Password),
            RemotePath = server.DataFolder,
        };
        var (recordingConfiguration, target, tempFolder) = AddRecording(handler);
        var bytes = WriteRecording(tempFolder, DateTime.Now.AddMinutes(-2), 40_000);

        var storedFile = TransferToTarget(recordingConfiguration, target);

        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(server.DataFolder, storedFile.FileName)));

        // Cleanup by age keeps a file with no date in its name that was written now, though last read long ago.
        string undated = Path.Combine(server.DataFolder, "notes.txt");
        File.WriteAllText(undated, "notes");
        File.SetLastAccessTimeUtc(undated, DateTime.UtcNow.AddDays(-30));
        handler.CleanupOldFilesAsync(DateTime.Now.AddDays(-2), 30).Wait();
        Assert.True(File.Exists(undated));
    }

    [Fact]
    public void StoredFileIsUploadedToApacheWebDav()
    {
        using var server = StorageServer.StartWebDav();
        var (recordingConfiguration, target, tempFolder) = AddRecording(new StorageHandlerWebDAV
        {
            Url = $"http://127.0.0.1:{server.Port}/dav/",
            Username = StorageServer.User,
            Password = new SecretString(StorageServer.Password),
            RemotePath = "recordings",
        });
        var bytes = WriteRecording(tempFolder, DateTime.Now.AddMinutes(-2), 40_000);

        var storedFile = TransferToTarget(recordingConfiguration, target);

        Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(server.DataFolder, "recordings", storedFile.FileName)));
    }

    [Fact]
    public void StoredFileIsUploadedToMotoS3ListedBackAndRemovedByRetention()
    {
        using var server = StorageServer.StartS3("recordings");
        string[] key = File.ReadAllLines(Path.Combine(server.Folder, "key"));
        var handler = new StorageHandlerS3Compatible
        {
            ServiceUrl = $"http://127.0.0.1:{server.Port}",
            AccessKeyId = key[0],
            SecretAccessKey = new SecretString(key[1]),
            BucketName = "recordings",
        };
        var (recordingConfiguration, target, tempFolder) = AddRecording(handler,
            new RecordingSettingKeepOnlyForXAmountOfTime { Amount = 2, TimeUnit = RecordingSettingKeepOnlyForXAmountOfTime.TimeUnitType.Days });
        var bytes = WriteRecording(tempFolder, DateTime.Now.AddMinutes(-2), 40_000);

        var storedFile = TransferToTarget(recordingConfiguration, target);

        string downloaded = Path.Combine(NewFolder(), "download.ts");
        Assert.True(handler.DownloadFileAsync(storedFile.FileName, downloaded, 30).Result.Data);
        Assert.Equal(bytes, File.ReadAllBytes(downloaded));

        // An older recording in the bucket. The web player's refresh of this storage lists it; the other one is
        // still a local stored file, which the player shows from there.
        string old = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd_HH-mm-ss") + ".ts";
        Assert.True(handler.StoreFileAsync(downloaded, old, 30).Result.Data);
        string[] InBucket() => handler.ListFilesAsync(30).Result.Data.ToBlockingEnumerable().Where(n => n.EndsWith(".ts")).Order().ToArray();
        Assert.Equal(new[] { old, storedFile.FileName }, InBucket());
        var service = GlobalShelf.GetFromShelf<IFileSynchronizationTargetStoragesToStoredFilesService>();
        service.RefreshTargetStorageFilesAsync(target, forceRefresh: true).Wait(TimeSpan.FromSeconds(30));
        var listed = Assert.Single(service.GetTargetStorageRecordingFiles(), f => f.RecordingConfigurationIdentifier == recordingConfiguration.Identifier);
        Assert.Equal(old, listed.FileName);
        Assert.Equal(40_000, listed.Size.Value);

        // Retention by age (2 days) removes the older one from the bucket.
        new FileSynchronizationStoredFilesToTargetStoragesService().PerformTargetStorageCleanup(GlobalShelf.GetFromShelf<IAppRuntime>().Configuration.StoredRecordingFiles);
        Assert.Equal(new[] { storedFile.FileName }, InBucket());
    }

    [Fact]
    public void FtpListingKeepsTheSubfolderOfAFile()
    {
        using var server = StorageServer.StartFtp();
        Directory.CreateDirectory(Path.Combine(server.DataFolder, "cam1"));
        File.WriteAllBytes(Path.Combine(server.DataFolder, "cam1", "2024-01-02_03-04-05.ts"), new byte[10]);
        var handler = new StorageHandlerFTP
        {
            Host = "127.0.0.1",
            Port = server.Port,
            User = StorageServer.User,
            Password = new SecretString(StorageServer.Password),
            RemotePath = server.DataFolder,
        };

        Assert.Equal(new[] { "cam1/2024-01-02_03-04-05.ts" }, handler.ListFilesAsync(30).Result.Data.ToBlockingEnumerable().ToArray());
    }

    [Fact]
    public void WebDavUsedStorageCountsAFolderWithASpaceOnce()
    {
        using var server = StorageServer.StartWebDav();
        Directory.CreateDirectory(Path.Combine(server.DataFolder, "my recordings"));
        File.WriteAllBytes(Path.Combine(server.DataFolder, "my recordings", "2024-01-02_03-04-05.ts"), new byte[1000]);
        var handler = new StorageHandlerWebDAV
        {
            Url = $"http://127.0.0.1:{server.Port}/dav/",
            Username = StorageServer.User,
            Password = new SecretString(StorageServer.Password),
            RemotePath = "my recordings",
        };

        Assert.Equal(1000, handler.GetUsedStorageAsync(30).Result.Data.Value);
    }

    /// <summary>The Backblaze handler's client on moto instead of B2.</summary>
    private sealed class BackblazeOnMoto : StorageHandlerBackblaze
    {
        public string ServiceUrl { get; init; } = "";

        protected override Task<Amazon.S3.IAmazonS3> GetClientAsync(int timeoutSeconds) => Task.FromResult<Amazon.S3.IAmazonS3>(new Amazon.S3.AmazonS3Client(KeyId, ApplicationKey,
            new Amazon.S3.AmazonS3Config { ServiceURL = ServiceUrl, ForcePathStyle = true, RequestChecksumCalculation = Amazon.Runtime.RequestChecksumCalculation.WHEN_REQUIRED }));
    }

    [Fact]
    public void S3AndBackblazeRetentionLeaveASiblingFolderAlone()
    {
        using var server = StorageServer.StartS3("recordings", checkSignatures: false);
        string[] key = File.ReadAllLines(Path.Combine(server.Folder, "key"));
        string source = Path.Combine(NewFolder(), "a.ts");
        File.WriteAllBytes(source, new byte[10]);
        string old = DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd_HH-mm-ss") + ".ts";
        StorageHandlerS3Compatible S3(string folder) => new()
        {
            ServiceUrl = $"http://127.0.0.1:{server.Port}",
            AccessKeyId = key[0],
            SecretAccessKey = new SecretString(key[1]),
            BucketName = "recordings",
            FolderPath = folder,
        };
        var sibling = S3("cam10");
        Assert.True(sibling.StoreFileAsync(source, old, 30).Result.Data);

        S3("cam1").CleanupOldFilesAsync(DateTime.Now.AddDays(-2), 30).Wait();
        S3("cam1").CleanupOldFilesAsync(new Bytes(1_000_000), 30).Wait();
        var backblaze = new BackblazeOnMoto { ServiceUrl = $"http://127.0.0.1:{server.Port}", KeyId = key[0], ApplicationKey = key[1], BucketName = "recordings", FolderPath = "cam1" };
        backblaze.CleanupOldFilesAsync(DateTime.Now.AddDays(-2), 30).Wait();
        backblaze.CleanupOldFilesAsync(new Bytes(1_000_000), 30).Wait();

        Assert.Equal(new[] { old }, sibling.ListFilesAsync(30).Result.Data.ToBlockingEnumerable().ToArray());
    }

    [Fact]
    public void TargetFilesAreListedBackAsStoredFiles()
    {
        string targetFolder = NewFolder();
        var (recordingConfiguration, target, _) = AddRecording(new StorageHandlerFilesystemPath { BasePath = targetFolder });
        File.WriteAllBytes(Path.Combine(targetFolder, "2024-01-02_03-04-05.mp4"), new byte[321]);
        File.WriteAllBytes(Path.Combine(targetFolder, "notes.txt"), new byte[5]);
        File.WriteAllBytes(Path.Combine(targetFolder, "no-date.mp4"), new byte[5]);

        var service = GlobalShelf.GetFromShelf<IFileSynchronizationTargetStoragesToStoredFilesService>();
        service.RefreshTargetStorageFilesAsync(forceRefresh: true).Wait(TimeSpan.FromSeconds(30));

        var listed = Assert.Single(service.GetTargetStorageRecordingFiles(), f => f.RecordingConfigurationIdentifier == recordingConfiguration.Identifier);
        Assert.Equal("2024-01-02_03-04-05.mp4", listed.FileName);
        Assert.Equal(321, listed.Size.Value);
        Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), listed.CreatedAt);
        Assert.Contains(target, listed.SourceTargetStorages);
    }

    [Fact]
    public void RetentionRemovesFilesOlderThanTheKeptTimeAndBeyondTheMaximumSize()
    {
        string keepTimeFolder = NewFolder();
        var (keepTimeConfiguration, _, keepTimeTemp) = AddRecording(
            new StorageHandlerFilesystemPath { BasePath = keepTimeFolder },
            new RecordingSettingKeepOnlyForXAmountOfTime { Amount = 2, TimeUnit = RecordingSettingKeepOnlyForXAmountOfTime.TimeUnitType.Days });
        File.WriteAllBytes(Path.Combine(keepTimeFolder, DateTime.Now.AddDays(-3).ToString("yyyy-MM-dd_HH-mm-ss") + ".ts"), new byte[10]);
        File.WriteAllBytes(Path.Combine(keepTimeFolder, DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd_HH-mm-ss") + ".ts"), new byte[10]);
        WriteRecording(keepTimeTemp, DateTime.Now.AddMinutes(-5), 10);

        // 2 KiB allowed: of three 1000-byte files on the target plus one pending, the two oldest go.
        string maxSizeFolder = NewFolder();
        var (maxSizeConfiguration, _, maxSizeTemp) = AddRecording(
            new StorageHandlerFilesystemPath { BasePath = maxSizeFolder },
            new RecordingSettingMaxTotalGB(2048.0 / (1024 * 1024 * 1024)));
        for (int hour = 3; hour >= 1; hour--)
        {
            File.WriteAllBytes(Path.Combine(maxSizeFolder, DateTime.Now.AddHours(-hour).ToString("yyyy-MM-dd_HH-mm-ss") + ".ts"), new byte[1000]);
        }
        WriteRecording(maxSizeTemp, DateTime.Now.AddMinutes(-5), 1000);

        var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
        GlobalShelf.GetFromShelf<IFileSynchronizationTempFoldersToStoredFilesService>().SynchronizeTempFoldersToStoredFiles();
        // The shelf's service runs a cleanup at most once per StorageCleanupIntervalMinutes (1 minute
        // at least); a second instance of the same class has its own clock.
        new FileSynchronizationStoredFilesToTargetStoragesService().PerformTargetStorageCleanup(configuration.StoredRecordingFiles);

        Assert.Equal(new[] { DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") }, Directory.GetFiles(keepTimeFolder).Select(f => Path.GetFileName(f)[..10]).ToArray());
        Assert.Single(Directory.GetFiles(maxSizeFolder));
        Assert.Equal(DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd_HH"), Path.GetFileName(Directory.GetFiles(maxSizeFolder)[0])[..13]);
        Assert.NotNull(keepTimeConfiguration);
        Assert.NotNull(maxSizeConfiguration);
    }

    [Fact]
    public void FilesystemCleanupByAgeKeepsAnUndatedFileCreatedBeforeTheCutoffButWrittenAfterIt()
    {
        // The sync's metadata document: no date in its name, created before the cutoff, last written after it.
        // On Linux .NET's CreationTime is the older of the change and write times, and a real write after the
        // cutoff would move both past it, so the write time is set ahead before the cutoff is taken.
        string folder = NewFolder();
        string metadata = Path.Combine(folder, TargetStorageMetadataManager.MetadataFileName);
        File.WriteAllText(metadata, "{}");
        File.SetLastWriteTime(metadata, DateTime.Now.AddMinutes(1));
        Thread.Sleep(1100);
        var cutoff = DateTime.Now;

        new StorageHandlerFilesystemPath { BasePath = folder }.CleanupOldFilesAsync(cutoff, 30).Wait();

        Assert.True(File.Exists(metadata));
    }

    [Fact]
    public void FilesystemTargetAtTheDriveRootStoresBelowIt()
    {
        string folder = NewFolder();
        string source = Path.Combine(NewFolder(), "a.ts");
        File.WriteAllBytes(source, new byte[10]);
        string root = Path.GetPathRoot(folder)!;
        var handler = new StorageHandlerFilesystemPath { BasePath = root };

        Assert.True(handler.StoreFileAsync(source, Path.Combine(Path.GetRelativePath(root, folder), "a.ts"), 30).Result.Data);
        Assert.True(File.Exists(Path.Combine(folder, "a.ts")));
    }

    [Fact]
    public void TransferSpeedLimitHoldsBackTheUpload()
    {
        string targetFolder = NewFolder();
        var (recordingConfiguration, target, tempFolder) = AddRecording(new StorageHandlerFilesystemPath { BasePath = targetFolder });
        // One second of budget is free at once; the other 64 KiB take at least 1 s at 64 KiB/s.
        WriteRecording(tempFolder, DateTime.Now.AddMinutes(-2), 128 * 1024);
        _ini.GlobalTargetTransferSpeedLimitKibPerSecond = 64;
        try
        {
            var stopwatch = Stopwatch.StartNew();
            var storedFile = TransferToTarget(recordingConfiguration, target);
            Assert.True(stopwatch.Elapsed >= TimeSpan.FromSeconds(1), $"took {stopwatch.Elapsed}");
            Assert.Equal(128 * 1024, new FileInfo(Path.Combine(targetFolder, storedFile.FileName)).Length);
        }
        finally
        {
            _ini.GlobalTargetTransferSpeedLimitKibPerSecond = 0;
        }
    }

    /// <summary>The core's platform helper, except that it opens no sign-in page.</summary>
    private sealed class SignInPageCatcher : PlatformHelper, IPlatformHelper
    {
        public new bool TryOpenWebsite(string url) => true;
    }

    [Fact]
    public async Task CloudSignInRefusedInTheBrowserFailsAndFreesTheRedirectPort()
    {
        // Alone, this test finds no platform helper on the shelf: the handler would launch the page itself.
        GlobalShelf.TryGetFromShelf<IPlatformHelper>(out var previous);
        GlobalShelf.AddOrUpdateShelf<IPlatformHelper>(new SignInPageCatcher());
        try
        {
            using var browser = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            foreach (var authenticate in new Func<Task<FailableReturn<bool>>>[] { new StorageHandlerDropbox().AuthenticateAsync, new StorageHandlerGoogleDrive().AuthenticateAsync })
            {
                var signIn = authenticate();
                // The provider's redirect after "Cancel", sent again until the handler listens.
                var stopwatch = Stopwatch.StartNew();
                while (!signIn.IsCompleted && stopwatch.Elapsed < TimeSpan.FromSeconds(20))
                {
                    try { await browser.GetAsync("http://localhost:12345/?error=access_denied"); }
                    catch (HttpRequestException) { await Task.Delay(100); }
                }

                var result = await signIn.WaitAsync(TimeSpan.FromSeconds(10));
                Assert.False(result.Data);
                Assert.Equal("No authorization code received", Assert.Single(result.Exceptions).Message);

                using var listener = new System.Net.HttpListener();
                listener.Prefixes.Add("http://localhost:12345/");
                listener.Start();
            }
        }
        finally
        {
            if (previous != null) { GlobalShelf.AddOrUpdateShelf<IPlatformHelper>(previous); } else { GlobalShelf.RemoveFromShelf<IPlatformHelper>(); }
        }
    }

    [Fact]
    public async Task TwoUnnamedStoragesDoNotShareCachedPlaybackFiles()
    {
        var contents = new List<string>();
        foreach (var text in new[] { "first", "other" })
        {
            var folder = NewFolder();
            File.WriteAllText(Path.Combine(folder, "clip.mp4"), text);
            var storage = new TargetStorage(new StorageHandlerFilesystemPath { BasePath = folder }) { IsEnabled = true };
            contents.Add(File.ReadAllText((await storage.GetLocalPlaybackPathAsync("clip.mp4"))!));
        }
        Assert.Equal(new[] { "first", "other" }, contents);
    }

    [Fact]
    public void UpsertWithoutCreationTimeKeepsTheStoredOneAndReportsNoChange()
    {
        var document = TargetStorageMetadataDocument.CreateEmpty();
        var created = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);
        var device = Guid.NewGuid();
        var configuration = Guid.NewGuid();
        document.Upsert(new TargetStorageMetadataEntry { DeviceIdentifier = device, RecordingConfigurationIdentifier = configuration, FileName = "a.mp4", SizeBytes = 10, CreatedAtUtc = created });
        Assert.False(document.Upsert(new TargetStorageMetadataEntry { DeviceIdentifier = device, RecordingConfigurationIdentifier = configuration, FileName = "a.mp4", SizeBytes = 10 }));
        Assert.Equal(created, document.Entries.Single().CreatedAtUtc);
    }
}
