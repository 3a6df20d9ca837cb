/*
 * Lets recording happen at most once per configured interval by remembering when it last answered
 * yes. ShouldCurrentlyRecord is not a pure read: every true result stores the current local time
 * as LastRecordedTime, so a caller should read it once per decision. Any assignment to
 * IntervalInSeconds raises SettingsHaveBeenChanged.
 */
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class RecordingSettingOnlyEveryXSecond : IRecordingSetting
{
    [JsonIgnore]
    public string Name => Resources.Only_every_X_second;
    
    public event EventHandler? SettingsHaveBeenChanged;
    
    [JsonIgnore]
    public const int DefaultIntervalInSeconds = 60;

    /// <summary>
    /// Starts from the 60-second default. Because IntervalInSeconds is required, an object
    /// initializer or deserialization then overwrites it through the setter.
    /// </summary>
    public RecordingSettingOnlyEveryXSecond()
    {
        intervalInSeconds = DefaultIntervalInSeconds;
    }
    
    private int intervalInSeconds;

    public required int IntervalInSeconds
    {
        get => intervalInSeconds;
        set
        {
            // No range check. With 0 or a negative value, every read after the first returns true
            // as long as the clock keeps moving forward.
            intervalInSeconds = value;
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [JsonIgnore]
    protected DateTime LastRecordedTime { get; set; }

    [JsonIgnore]
    public bool ShouldCurrentlyRecord
    {
        get
        {
            var now = DateTime.Now;
            
            // An unset DateTime means nothing has been recorded yet, so the first read is always
            // true. Example with interval 60 and a last record at 12:00:00: at 12:00:59 the
            // elapsed 59 s is below 60, so the result is false; at 12:01:00 it is true and
            // 12:01:00 becomes the new reference.
            bool isFirstRun = LastRecordedTime == default;
            TimeSpan? timeSinceLastRecord = isFirstRun ? null : now - LastRecordedTime;
            
            bool result = isFirstRun || 
                          !timeSinceLastRecord.HasValue || 
                          timeSinceLastRecord.Value >= TimeSpan.FromSeconds(IntervalInSeconds);
            
            Logging.Debug($"{GetType().Name}.{nameof(ShouldCurrentlyRecord)} - " +
                         $"IntervalSeconds: {IntervalInSeconds.ToStringInvariant()}, " +
                         $"LastRecordedTime: {LastRecordedTime.ToStringInvariant("O")}, " +
                         $"Now: {now.ToStringInvariant("O")}, " +
                         $"ElapsedSeconds: {timeSinceLastRecord?.TotalSeconds.ToStringInvariant() ?? "n/a"}, " +
                         $"Result: {result}");
            
            if (result)
            {
                LastRecordedTime = now;
                return true;
            }
            return false;
        }
    }

    public bool CanBeMoreThanOneTimeInAConfiguration => true;
}
