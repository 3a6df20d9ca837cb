using System;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Specifies for how long a recording should be kept after it has been written.
    /// </summary>
    public class RecordingSettingKeepOnlyForXAmountOfTime : IRecordingSetting
    {
        /// <summary>
        /// Days per week for time conversions.
        /// </summary>
        [JsonIgnore]
        public const int DaysPerWeek = 7;

        /// <summary>
        /// Approximate days per month for time conversions (30 days).
        /// </summary>
        [JsonIgnore]
        public const int DaysPerMonthApproximation = 30;

        /// <summary>
        /// Days per year for time conversions.
        /// </summary>
        [JsonIgnore]
        public const int DaysPerYearApproximation = 365;

        [JsonIgnore]
        public string Name => Properties.Resources.Keep_only_for_a_certain_period_of_time;

        public event EventHandler? SettingsHaveBeenChanged;

        private int amount;

        /// <summary>
        /// Gets or sets the amount of time units to keep recordings.
        /// </summary>
        public int Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public enum TimeUnitType
        {
            Hours,
            Days,
            Weeks,
            Months,
            Years
        }

        private TimeUnitType timeUnit;

        /// <summary>
        /// Gets or sets the time unit type (Hours, Days, Weeks, Months, Years).
        /// </summary>
        public TimeUnitType TimeUnit
        {
            get
            {
                return timeUnit;
            }
            set
            {
                timeUnit = value;
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the TimeSpan corresponding to the configured retention period.
        /// </summary>
        public TimeSpan GetRetentionPeriod()
        {
            // Months count as 30 days and years as 365. Example: 2 Months is 60 days. The
            // multiplication is int, so very large amounts can overflow before conversion.
            return TimeUnit switch
            {
                TimeUnitType.Hours => TimeSpan.FromHours(Amount),
                TimeUnitType.Days => TimeSpan.FromDays(Amount),
                TimeUnitType.Weeks => TimeSpan.FromDays(Amount * DaysPerWeek),
                TimeUnitType.Months => TimeSpan.FromDays(Amount * DaysPerMonthApproximation),
                TimeUnitType.Years => TimeSpan.FromDays(Amount * DaysPerYearApproximation),
                _ => TimeSpan.Zero
            };
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        public bool CanBeMoreThanOneTimeInAConfiguration => false;

        /// <summary>
        /// Determines whether a recording should be kept based on its timestamp.
        /// </summary>
        public bool ShouldKeepRecording(DateTime recordingTimestamp)
        {
            var retentionPeriod = GetRetentionPeriod();
            var cutoffTime = DateTime.Now - retentionPeriod;
            // Uses local time, so timestamps must be local as well. A zero or negative amount puts
            // the cutoff at or after now, so past recordings are not kept.
            return recordingTimestamp > cutoffTime;
        }
    }
}
