using System;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Specifies the maximum total storage allowed for recordings of this configuration.
    /// If exceeded, older recordings will be automatically deleted.
    /// </summary>
    public class RecordingSettingMaxTotalGB : IRecordingSetting
    {
        /// <summary>
        /// Default maximum total storage in GB.
        /// </summary>
        [JsonIgnore]
        public const double DefaultMaxTotalGB = 10.0;

        [JsonIgnore]
        public string Name => Properties.Resources.Max_total_storage_gib;

        public event EventHandler? SettingsHaveBeenChanged;

        private double maxTotalGB;

        /// <summary>
        /// Gets or sets the maximum total storage in GB.
        /// </summary>
        public double MaxTotalGB
        {
            get
            {
                return maxTotalGB;
            }
            set
            {
                maxTotalGB = value;
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        public bool CanBeMoreThanOneTimeInAConfiguration => false;

        public RecordingSettingMaxTotalGB()
        {
            MaxTotalGB = DefaultMaxTotalGB;
        }

        /// <summary>
        /// Used by JSON loading. A missing value arrives as 0 rather than DefaultMaxTotalGB.
        /// </summary>
        [JsonConstructor]
        public RecordingSettingMaxTotalGB(double maxTotalGB)
        {
            MaxTotalGB = maxTotalGB;
        }
    }
}
