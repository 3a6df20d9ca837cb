/*
 * Stores the image format, JPEG or PNG, used for photo recordings and supplies the display name
 * and file extension for each. Only the ImageFormat enum is written to JSON. SelectedImageFormat
 * is a UI-facing wrapper that both constructors build from the enum, and its setter writes back
 * into ImageFormat. ImageFormatTypeNamedContainer compares by enum value, so wrappers newly made
 * by ImageFormatTypeValues or by the getter's fallback count as equal to the stored one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Recording setting that allows users to choose between JPEG and PNG formats for photo recording.
    /// Only applies to photo recording configurations (not video recording).
    /// </summary>
    public class RecordingSettingImageFormat : IRecordingSetting, INotifyPropertyChanged
    {
        /// <summary>
        /// Display names and file extensions that the container maps each format to.
        /// </summary>
        [JsonIgnore]
        public const string JpegFormatName = "JPEG";

        [JsonIgnore]
        public const string PngFormatName = "PNG";

        [JsonIgnore]
        public const string JpegFileExtension = ".jpeg";

        [JsonIgnore]
        public const string PngFileExtension = ".png";

        private ImageFormatTypeNamedContainer? selectedImageFormat;

        /// <summary>
        /// Gets all available image format options
        /// </summary>
        [JsonIgnore]
        public static IEnumerable<ImageFormatTypeNamedContainer> ImageFormatTypeValues
        {
            // The iterator creates fresh wrappers each time it is enumerated; value equality lets
            // them match the current selection.
            get
            {
                yield return new ImageFormatTypeNamedContainer(ImageFormatType.JPEG);
                yield return new ImageFormatTypeNamedContainer(ImageFormatType.PNG);
            }
        }

        [JsonIgnore]
        public string Name => Properties.Resources.Image_format;

        public event EventHandler? SettingsHaveBeenChanged;
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Gets or sets the selected image format
        /// </summary>
        [JsonIgnore]
        public ImageFormatTypeNamedContainer SelectedImageFormat
        {
            // Falls back to a JPEG wrapper whenever the backing field is null.
            get
            {
                // Fall back to JPEG if nothing is selected
                return selectedImageFormat ?? new ImageFormatTypeNamedContainer(ImageFormatType.JPEG);
            }
            set
            {
                // Uses the overloaded operator, which compares enum values, so assigning a new
                // wrapper for the same format raises nothing.
                if (selectedImageFormat != value)
                {
                    selectedImageFormat = value;
                    // Update the enum property to match
                    ImageFormat = value.EmbeddedEnum;
                    // The ImageFormat assignment above has already raised its own events, so one
                    // selection change fires SettingsHaveBeenChanged twice.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedImageFormat)));
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// JPEG default, matching the wrapper created by the parameterless constructor.
        /// </summary>
        private ImageFormatType imageFormat = ImageFormatType.JPEG;

        /// <summary>
        /// The actual imageFormat property that will be serialized to JSON.
        /// </summary>
        [JsonProperty("ImageFormat")]
        public ImageFormatType ImageFormat
        {
            get => imageFormat;
            set
            {
                // No change check: every assignment raises both events.
                imageFormat = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ImageFormat)));
                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        public bool CanBeMoreThanOneTimeInAConfiguration => false;

        public RecordingSettingImageFormat()
        {
            // Always initialize selectedImageFormat if not loaded from settings
            // This prevents the dropdown from showing as empty
            selectedImageFormat = new ImageFormatTypeNamedContainer(ImageFormatType.JPEG);
        }

        /// <summary>
        /// Newtonsoft.Json calls this when loading, matching the "ImageFormat" value to the
        /// parameter by name. It sets the fields directly, so no events fire during
        /// deserialization.
        /// </summary>
        [JsonConstructor]
        public RecordingSettingImageFormat(ImageFormatType imageFormat)
        {
            this.imageFormat = imageFormat;
            this.selectedImageFormat = new ImageFormatTypeNamedContainer(imageFormat);
        }

        /// <summary>
        /// Represents an image format option with associated metadata
        /// </summary>
        public class ImageFormatTypeNamedContainer
        {
            public ImageFormatType EmbeddedEnum { get; }
            public string Name { get; }
            public string FileExtension { get; }

            public ImageFormatTypeNamedContainer(ImageFormatType imageFormatType)
            {
                EmbeddedEnum = imageFormatType;
                // Any value outside JPEG and PNG falls back to the JPEG name and extension.
                Name = imageFormatType switch
                {
                    ImageFormatType.JPEG => JpegFormatName,
                    ImageFormatType.PNG => PngFormatName,
                    _ => JpegFormatName
                };
                FileExtension = imageFormatType switch
                {
                    ImageFormatType.JPEG => JpegFileExtension,
                    ImageFormatType.PNG => PngFileExtension,
                    _ => JpegFileExtension
                };
            }

            public override bool Equals(object? obj)
            {
                return obj is ImageFormatTypeNamedContainer container &&
                       EmbeddedEnum == container.EmbeddedEnum;
            }

            /// <summary>
            /// With null-conditional access, two nulls compare equal, while null against any
            /// wrapper compares unequal.
            /// </summary>
            public static bool operator ==(ImageFormatTypeNamedContainer? left, ImageFormatTypeNamedContainer? right)
            {
                return left?.EmbeddedEnum == right?.EmbeddedEnum;
            }

            public static bool operator !=(ImageFormatTypeNamedContainer? left, ImageFormatTypeNamedContainer? right)
            {
                return !(left == right);
            }

            /// <summary>
            /// Hashes the enum alone, matching Equals so that equal wrappers share a hash code.
            /// </summary>
            public override int GetHashCode()
            {
                return EmbeddedEnum.GetHashCode();
            }
        }

        /// <summary>
        /// Available image formats
        /// </summary>
        public enum ImageFormatType
        {
            JPEG,
            PNG,
        }
    }
}
