using System.Collections.ObjectModel;

namespace EvvaZa.Core.Tests;

public class StatisticsTests
{
    /// <summary>
    /// Recorded video files at 08:00 and 11:00, transfers logged at 09:00 and 12:00: the rates are
    /// taken over the span both cover, 09:00 to 11:00.
    /// </summary>
    [Fact]
    public void BytesRecordedAndTransferredPerHourOverRecordedFiles()
    {
        CoreFixture.InitializeCore();
        var runtime = GlobalShelf.GetFromShelf<IAppRuntime>();
        runtime.ResetPersistenceObject();
        var shelvedEventLog = GlobalShelf.GetFromShelf<IEventLogService>();
        var eventLog = new EventLogService(GlobalShelf.GetFromShelf<IIniConfiguration>());
        eventLog.EventLogEntries.Clear();
        GlobalShelf.AddOrUpdateShelf<IEventLogService>(eventLog);
        var folder = Directory.CreateTempSubdirectory("evvaza-statistics-").FullName;
        try
        {
            var eight = DateTime.Today.AddHours(8);
            var recording = Guid.NewGuid();
            var target = Guid.NewGuid();
            foreach (var (hour, size) in new[] { (0, 3000), (3, 6000) })
            {
                var path = Path.Combine(folder, hour + ".ts");
                File.WriteAllBytes(path, new byte[size]);
                runtime.Configuration.StoredRecordingFiles.Add(new VideoStoredFile { FilePath = path, FileName = hour + ".ts", CreatedAt = eight.AddHours(hour), Size = new Bytes(size), RecordingConfigurationIdentifier = recording, TargetStorageFileProcesses = new(), SourceTargetStorages = new ObservableCollection<ITargetStorage>() });
            }
            foreach (var (hour, size) in new[] { (1, "2000"), (4, "4000") })
            {
                eventLog.EventLogEntries.Add(new FileTransferredToTargetStorageEventLogEntry(eight.AddHours(hour), ["file.ts", size, "target", "camera", "recording"], [Guid.NewGuid(), recording, target]));
            }

            var statistics = new StatisticsService().CollectStatistics();

            Assert.Equal(6000 / 2.0, statistics.RecordedBytesPerHour);
            Assert.Equal(2000 / 2.0, statistics.TransferredBytesPerHour);
            Assert.Equal(2, statistics.TempFolderRecordings);
            Assert.Equal(9000 / (1024.0 * 1024 * 1024), statistics.TempFolderUsageGB);
            Assert.Equal(2, statistics.LogEntriesCount);
        }
        finally
        {
            GlobalShelf.AddOrUpdateShelf<IEventLogService>(shelvedEventLog);
            runtime.ResetPersistenceObject();
            Directory.Delete(folder, true);
        }
    }
}
