/*
 * Holds a recording configuration's frames-per-second value. The setter accepts any integer
 * without a range check and raises SettingsHaveBeenChanged on every assignment, even when the
 * value is unchanged.
 */
using System;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Specifies how many frames should be recorded per second.
    /// </summary>
    public class RecordingSettingFramesPerSecond : IRecordingSetting
    {
        [JsonIgnore]
        public string Name => Properties.Resources.Frames_per_second;
        public event EventHandler? SettingsHaveBeenChanged;

        private int framesPerSecond;

        public int FramesPerSecond
        {
            get
            {
                return framesPerSecond;
            }
            set
            {
                framesPerSecond = value;
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Always true and not serialized.
        /// </summary>
        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        /// <summary>
        /// Only one such setting per configuration.
        /// </summary>
        public bool CanBeMoreThanOneTimeInAConfiguration => false;
    }
}
