/*
 * Maps audio codec choices to display names and to FFmpeg codec names and back, and stores the
 * chosen codec as a recording setting. AudioCodecTypeNamedContainer wraps one AudioCodecType.
 * RecordingSettingAudioCodec keeps both a container and the FFmpeg name string; the container is
 * excluded from JSON, and the JSON constructor rebuilds it from the string. Setting SelectedCodec
 * writes the matching FFmpeg name into AudioCodec, so one selection raises PropertyChanged for
 * both names and raises SettingsHaveBeenChanged twice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    public class AudioCodecTypeNamedContainer : NamedContainerBase<AudioCodecType>
    {
        public AudioCodecTypeNamedContainer(AudioCodecType e) : base(e)
        {
        }

        protected override string GetNameFromResources()
        {
            switch (EmbeddedEnum)
            {
                case AudioCodecType.AAC:
                    // Codec names are returned literally; only Copy uses a localized resource
                    // string.
                    return "AAC";
                case AudioCodecType.MP3:
                    return "MP3";
                case AudioCodecType.Opus:
                    return "Opus";
                case AudioCodecType.FLAC:
                    return "FLAC";
                case AudioCodecType.ALAC:
                    return "ALAC";
                case AudioCodecType.WAV:
                    return "WAV";
                case AudioCodecType.Copy:
                    return Resources.Copy_stream_codec;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Each case returns the FFmpeg codec name; WAV maps to 16-bit little-endian PCM, and
        /// "copy" makes FFmpeg pass the audio stream through without re-encoding.
        /// </summary>
        public string GetFFmpegCodecName()
        {
            switch (EmbeddedEnum)
            {
                case AudioCodecType.AAC:
                    return "aac";
                case AudioCodecType.MP3:
                    return "libmp3lame";
                case AudioCodecType.Opus:
                    return "libopus";
                case AudioCodecType.FLAC:
                    return "flac";
                case AudioCodecType.ALAC:
                    return "alac";
                case AudioCodecType.WAV:
                    return "pcm_s16le";
                case AudioCodecType.Copy:
                    return "copy";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets the AudioCodecType that matches the given FFmpeg codec name
        /// </summary>
        /// <param name="ffmpegCodecName">The FFmpeg codec name (e.g., "aac", "libmp3lame", etc.)</param>
        /// <returns>The corresponding AudioCodecType, or null if no match is found</returns>
        public static AudioCodecType? GetFromFFmpegCodecName(string ffmpegCodecName)
        {
            // Null, empty or whitespace input gives null instead of throwing.
            if (string.IsNullOrWhiteSpace(ffmpegCodecName))
                return null;

            // Matching ignores case, so "LIBOPUS" gives Opus. The short aliases "mp3", "opus" and
            // "wav" are accepted besides the names GetFFmpegCodecName produces, and each of those
            // names maps back to its own type.
            switch (ffmpegCodecName.ToLowerInvariant())
            {
                case "aac":
                    return AudioCodecType.AAC;
                case "libmp3lame":
                case "mp3":
                    return AudioCodecType.MP3;
                case "libopus":
                case "opus":
                    return AudioCodecType.Opus;
                case "flac":
                    return AudioCodecType.FLAC;
                case "alac":
                    return AudioCodecType.ALAC;
                case "pcm_s16le":
                case "wav":
                    return AudioCodecType.WAV;
                case "copy":
                    return AudioCodecType.Copy;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Recording setting for specifying the audio codec to use during recording.
    /// </summary>
    public class RecordingSettingAudioCodec : IRecordingSetting
    {
        /// <summary>
        /// Matches the Copy container, which the parameterless constructor also selects, so a new
        /// setting starts out consistent.
        /// </summary>
        public const string DefaultAudioCodec = "copy";

        /// <summary>
        /// Holds the chosen container; both constructors set it to a non-null value.
        /// </summary>
        private AudioCodecTypeNamedContainer selectedCodec;
        private string audioCodec = DefaultAudioCodec;

        [JsonIgnore]
        public static IEnumerable<AudioCodecTypeNamedContainer> AudioCodecTypeValues
        {
            // Each enumeration yields new containers in this fixed order. The JSON constructor
            // searches in this order and stops at the first match.
            get
            {
                yield return new AudioCodecTypeNamedContainer(AudioCodecType.AAC);
                yield return new AudioCodecTypeNamedContainer(AudioCodecType.MP3);
                yield return new AudioCodecTypeNamedContainer(AudioCodecType.Opus);
                yield return new AudioCodecTypeNamedContainer(AudioCodecType.FLAC);
                yield return new AudioCodecTypeNamedContainer(AudioCodecType.ALAC);
                yield return new AudioCodecTypeNamedContainer(AudioCodecType.WAV);
                yield return new AudioCodecTypeNamedContainer(AudioCodecType.Copy);
            }
        }

        [JsonIgnore]
        public string Name => Core.Properties.Resources.Audio_codec;
        public event EventHandler SettingsHaveBeenChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        public AudioCodecTypeNamedContainer SelectedCodec
        {
            // If no container is stored, a new Copy container is returned without being stored.
            get { return selectedCodec ?? new AudioCodecTypeNamedContainer(AudioCodecType.Copy); }
            set
            {
                if (selectedCodec != value)
                {
                    selectedCodec = value;
                    // AudioCodec is updated before SelectedCodec is announced, so handlers of
                    // either event already see both values in step.
                    AudioCodec = value.GetFFmpegCodecName();
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedCodec)));
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The name of the FFmpeg audio codec to use (e.g., "aac", "libmp3lame", "libopus", "flac", "pcm_s16le", "copy")
        /// </summary>
        public string AudioCodec
        {
            get { return audioCodec; }
            set
            {
                // There is no equality check, so every assignment notifies. Setting AudioCodec
                // directly leaves SelectedCodec unchanged.
                audioCodec = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AudioCodec)));
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        /// <summary>
        /// At most one audio codec setting is allowed per configuration.
        /// </summary>
        public bool CanBeMoreThanOneTimeInAConfiguration => false;

        public RecordingSettingAudioCodec()
        {
            // Default to copying the stream's audio codec
            selectedCodec = new AudioCodecTypeNamedContainer(AudioCodecType.Copy);
        }

        [JsonConstructor]
        public RecordingSettingAudioCodec(string audioCodec)
        {
            // The string is stored as given, even when no container matches it.
            this.audioCodec = audioCodec;
            // Try to find matching AudioCodecType based on the FFmpeg codec name
            foreach (var container in AudioCodecTypeValues)
            {
                // The comparison is exact and case-sensitive, unlike GetFromFFmpegCodecName. For
                // example, "mp3" matches no container, so SelectedCodec falls back to Copy while
                // AudioCodec keeps "mp3".
                if (container.GetFFmpegCodecName() == audioCodec)
                {
                    selectedCodec = container;
                    break;
                }
            }
            
            // If no match found, default to copying the stream's audio codec
            if (selectedCodec == null)
            {
                selectedCodec = new AudioCodecTypeNamedContainer(AudioCodecType.Copy);
            }
        }
    }
}
