using EvvaZa.Core;

namespace EvvaZa.Core.Tests;

public class EventLogTests
{
    [Fact]
    public void AddBulkAddClearBeforeDateAndMaximumEntries()
    {
        CoreFixture.InitializeCore();
        var ini = GlobalShelf.GetFromShelf<IIniConfiguration>();
        var eventLog = GlobalShelf.GetFromShelf<IEventLogService>();
        ini.MaxEventLogEntries = 3;
        eventLog.ClearEventLog();

        eventLog.AddLogEntry(new GenericEventLogEntry(DateTime.Now.AddHours(-5), new[] { "oldest" }));
        eventLog.AddLogEntriesInBulk(Enumerable.Range(1, 3).Select(i => new GenericEventLogEntry(DateTime.Now.AddMinutes(-i), new[] { "recent " + i })));
        CoreFixture.RunDispatcherJobs();
        Assert.Equal(3, eventLog.EventLogEntries.Count);
        Assert.DoesNotContain(eventLog.EventLogEntries, e => e.EventData[0] == "oldest");

        eventLog.ClearEventLogBeforeDate(DateTime.Now.AddMinutes(-2).AddSeconds(-30));
        CoreFixture.RunDispatcherJobs();
        Assert.Equal(new[] { "recent 1", "recent 2" }, eventLog.EventLogEntries.Select(e => e.EventData[0]).OrderBy(x => x));

        var reloaded = new EventLogService(ini);
        Assert.Equal(2, reloaded.EventLogEntries.Count);

        eventLog.AddLogEntry(new GenericEventLogEntry(DateTime.Now.AddDays(-(ini.DeleteEventLogsAfterXDays + 1)), new[] { "expired" }));
        CoreFixture.RunDispatcherJobs();
        Assert.DoesNotContain(eventLog.EventLogEntries, e => e.EventData[0] == "expired");
        ini.MaxEventLogEntries = 1000;
    }

    [Fact]
    public void BulkEntriesAreTakenWhenPostedAndRecordingEventsSurviveAReload()
    {
        CoreFixture.InitializeCore();
        var ini = GlobalShelf.GetFromShelf<IIniConfiguration>();
        var eventLog = GlobalShelf.GetFromShelf<IEventLogService>();
        eventLog.ClearEventLog();

        // The caller reuses its list right after the call; the posted work still adds what was passed.
        var batch = new List<IEventLogEntry>
        {
            new ObjectDetectedEventLogEntry(DateTime.Now, new[] { "camera", "area", "person" }, null,
                new ObjectDetectionRecordingEvent { EventType = "Object", Description = "person seen at the door" })
        };
        eventLog.AddLogEntriesInBulk(batch);
        batch.Clear();
        CoreFixture.RunDispatcherJobs();
        Assert.Single(eventLog.EventLogEntries);

        var reloaded = Assert.Single(new EventLogService(ini).EventLogEntries);
        Assert.Contains("person seen at the door", GeneralSerializer.Instance.Serialize(reloaded));
    }
}
