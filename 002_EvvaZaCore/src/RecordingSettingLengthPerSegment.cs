using System;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Specifies how long each recording segment should be.
    /// </summary>
    public class RecordingSettingLengthPerSegment : IRecordingSetting
    {
        /// <summary>
        /// Default length per segment in seconds (5 minutes).
        /// </summary>
        [JsonIgnore]
        public const int DefaultLengthPerSegmentSeconds = 300;

        [JsonIgnore]
        public string Name => Properties.Resources.Segment_length;

        public event EventHandler? SettingsHaveBeenChanged;

        private Seconds _lengthPerSegment;

        /// <summary>
        /// Gets or sets the length per segment in seconds.
        /// </summary>
        /// <exception cref="NullReferenceException">Thrown if the value is null when read.</exception>
        public Seconds LengthPerSegment
        {
            get
            {
                // The field can hold null, for example from a JSON null, and then reading the
                // property throws.
                return _lengthPerSegment ?? throw new NullReferenceException();
            }
            set
            {
                _lengthPerSegment = value;
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        public bool CanBeMoreThanOneTimeInAConfiguration => false;

        public RecordingSettingLengthPerSegment()
        {
            // Goes through the setter, so SettingsHaveBeenChanged is invoked here, but no handler
            // can be attached yet.
            LengthPerSegment = DefaultLengthPerSegmentSeconds;
        }

        [JsonConstructor]
        public RecordingSettingLengthPerSegment(Seconds lengthPerSegment)
        {
            LengthPerSegment = lengthPerSegment;
        }
    }
}
