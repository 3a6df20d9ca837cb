using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace EvvaZa.Core
{
    /// <summary>
    /// Recording setting that allows users to customize file name format and suffix
    /// </summary>
    public class RecordingSettingFileNameCustomization : IRecordingSetting, INotifyPropertyChanged
    {
        [JsonIgnore]
        public string Name => Properties.Resources.File_name_customization;

        public event EventHandler? SettingsHaveBeenChanged;
        public event PropertyChangedEventHandler? PropertyChanged;

        private IRecordingConfiguration? parentConfiguration;
        private FileNameMode nameMode = FileNameMode.PrefixDateSuffix;
        private string fileNamePrefix = string.Empty;
        private string fileNameSuffix = string.Empty;
        private string fixedFileName = string.Empty;
        private FileNameModeNamedContainer? selectedNameModeOption;
        private ObservableCollection<FileNameModeNamedContainer>? nameModeOptions;

        /// <summary>
        /// Constructor that automatically initializes SelectedNameModeOption
        /// </summary>
        public RecordingSettingFileNameCustomization()
        {
            // Best practice: Initialize selectedNameModeOption in constructor to ensure it's always set
            // Even though parentConfiguration is null, we can still set it based on nameMode
            // The list will be built lazily when accessed (PrefixDateSuffix is always included)
            UpdateSelectedNameModeOption();
        }

        /// <summary>
        /// Gets or sets the file name mode
        /// </summary>
        public FileNameMode NameMode
        {
            get => nameMode;
            set
            {
                if (nameMode != value)
                {
                    nameMode = value;
                    // The events fire in this order: SelectedNameModeOption first, then
                    // SettingsHaveBeenChanged, then NameMode, PreviewFileName and
                    // IsCurrentSettingValid.
                    UpdateSelectedNameModeOption(); // This also invokes PropertyChanged
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(NameMode)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviewFileName)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCurrentSettingValid)));
                }
            }
        }

        /// <summary>
        /// Gets the available name mode options (PrefixDateSuffix is always included, FixedName only for photos)
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<FileNameModeNamedContainer> NameModeOptions
        {
            get
            {
                // Best practice: Ensure options are built if not already done
                // This handles the case where ParentConfiguration is set after construction
                if (nameModeOptions == null)
                {
                    BuildNameModeOptions();
                }
                // The fallback is an unshared empty collection, but BuildNameModeOptions always
                // assigns the field, so it is not reached in practice.
                return nameModeOptions ?? new ObservableCollection<FileNameModeNamedContainer>();
            }
        }

        /// <summary>
        /// Builds the name mode options list based on the current configuration type
        /// </summary>
        private void BuildNameModeOptions()
        {
            // Best practice: Always include PrefixDateSuffix, then conditionally add FixedName
            nameModeOptions = new ObservableCollection<FileNameModeNamedContainer>
            {
                new FileNameModeNamedContainer(FileNameMode.PrefixDateSuffix)
            };

            // Only show FixedName for photo recording configurations
            if (IsPhotoRecordingConfiguration())
            {
                nameModeOptions.Add(new FileNameModeNamedContainer(FileNameMode.FixedName));
            }
        }

        /// <summary>
        /// Determines if the parent configuration is a photo recording configuration
        /// </summary>
        private bool IsPhotoRecordingConfiguration()
        {
            // FixedName is offered only when the parent's specific configuration is a single-image
            // configuration. With no parent it counts as not a photo configuration.
            return ParentConfiguration?.SpecificRecordingConfiguration is ISingleImageRecordingConfiguration;
        }

        /// <summary>
        /// Gets or sets the parent recording configuration
        /// </summary>
        [JsonIgnore]
        public IRecordingConfiguration? ParentConfiguration
        {
            get => parentConfiguration;
            set
            {
                if (parentConfiguration != value)
                {
                    parentConfiguration = value;
                    // Rebuild options when configuration is set
                    nameModeOptions = null; // Clear cache to force rebuild
                    UpdateSelectedNameModeOption();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected name mode option from the nameModeOptions list
        /// </summary>
        [JsonIgnore]
        public FileNameModeNamedContainer? SelectedNameModeOption
        {
            get
            {
                // Best practice: Ensure selectedNameModeOption is always set synchronously
                // This prevents race conditions where NameModeOptions is accessed before SelectedNameModeOption
                if (selectedNameModeOption == null || selectedNameModeOption.EmbeddedEnum != nameMode)
                {
                    selectedNameModeOption = NameModeOptions.FirstOrDefault(x => x.EmbeddedEnum == nameMode);
                }
                return selectedNameModeOption;
            }
            set
            {
                // Null assignments are ignored, because UI bindings can push null while the list
                // is rebuilt.
                if (value != null)
                {
                    // Only update if it's actually a different option
                    if (selectedNameModeOption == null ||
                        selectedNameModeOption.EmbeddedEnum != value.EmbeddedEnum)
                    {
                        selectedNameModeOption = value;
                        // NameMode replaces selectedNameModeOption with the instance from
                        // nameModeOptions, so the object just assigned may not be the one kept.
                        NameMode = value.EmbeddedEnum;
                        // Notify UI that SelectedNameModeOption has changed
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedNameModeOption)));
                    }
                }
            }
        }

        /// <summary>
        /// Updates the selected name mode option based on current nameMode
        /// </summary>
        private void UpdateSelectedNameModeOption()
        {
            // Best practice: Ensure options are built synchronously before accessing NameModeOptions
            // This prevents race conditions where SelectedNameModeOption might be set before options exist
            if (nameModeOptions == null)
            {
                BuildNameModeOptions();
            }

            // Update selectedNameModeOption based on current nameMode
            selectedNameModeOption = (nameModeOptions ?? new ObservableCollection<FileNameModeNamedContainer>())
                .FirstOrDefault(x => x.EmbeddedEnum == nameMode);

            // Notify UI that selectedNameModeOption has changed
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedNameModeOption)));
        }

        /// <summary>
        /// Gets or sets the fixed file name (used when NameMode is FixedName)
        /// </summary>
        public string FixedFileName
        {
            get => fixedFileName;
            set
            {
                // The fixed name, prefix and suffix all go through the same sanitizer. The stored
                // value may therefore differ from the value assigned, and may be empty.
                var sanitizedValue = SanitizeFileName(value ?? string.Empty);
                if (fixedFileName != sanitizedValue)
                {
                    fixedFileName = sanitizedValue;
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FixedFileName)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviewFileName)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCurrentSettingValid)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the prefix text that will be added before the date/time in the file name
        /// </summary>
        public string FileNamePrefix
        {
            get => fileNamePrefix;
            set
            {
                var sanitizedValue = SanitizeFileName(value ?? string.Empty);
                if (fileNamePrefix != sanitizedValue)
                {
                    fileNamePrefix = sanitizedValue;
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FileNamePrefix)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviewFileName)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCurrentSettingValid)));
                }
            }
        }

        /// <summary>
        /// Gets or sets the suffix text that will be added after the date/time in the file name
        /// </summary>
        public string FileNameSuffix
        {
            get => fileNameSuffix;
            set
            {
                var sanitizedValue = SanitizeFileName(value ?? string.Empty);
                if (fileNameSuffix != sanitizedValue)
                {
                    fileNameSuffix = sanitizedValue;
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FileNameSuffix)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviewFileName)));
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsCurrentSettingValid)));
                }
            }
        }

        [JsonIgnore]
        public bool ShouldCurrentlyRecord => true;

        public bool CanBeMoreThanOneTimeInAConfiguration => false;

        /// <summary>
        /// Sanitizes a filename prefix/suffix to ensure it contains only valid filename characters
        /// </summary>
        private string SanitizeFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return string.Empty;

            // Get invalid filename characters for the current OS
            var invalidChars = Path.GetInvalidFileNameChars();

            // Remove invalid characters
            var sanitized = string.Join("", fileName.Split(invalidChars));

            // Additional sanitization: remove characters that are problematic even if not in GetInvalidFileNameChars()
            // These are characters that might cause issues in file paths or are generally problematic
            sanitized = sanitized.Replace(":", "")
                                 .Replace("*", "")
                                 .Replace("?", "")
                                 .Replace("\"", "")
                                 .Replace("<", "")
                                 .Replace(">", "")
                                 .Replace("|", "")
                                 .Replace("/", "")
                                 .Replace("\\", "");

            // Remove leading/trailing whitespace again after character removal
            sanitized = sanitized.Trim();

            if (string.IsNullOrWhiteSpace(sanitized))
                return string.Empty;

            // Validate using our helper - if invalid, try to fix it
            if (!CoreHelper.IsValidFileName(sanitized))
            {
                // Remove any remaining problematic characters
                sanitized = sanitized.Replace(" ", "_").Replace(".", "_").Trim('_');

                // If still invalid, return empty
                if (!CoreHelper.IsValidFileName(sanitized) || string.IsNullOrWhiteSpace(sanitized))
                    return string.Empty;
            }

            // Limit length to reasonable amount (prefixes/suffixes should be short)
            // Most file systems have 255 char limit, but prefixes/suffixes should be much shorter
            if (sanitized.Length > 50)
            {
                sanitized = sanitized.Substring(0, 50).TrimEnd('_');
            }

            return sanitized;
        }

        /// <summary>
        /// Checks if the current filename settings would produce a valid filename
        /// </summary>
        [JsonIgnore]
        public bool IsCurrentSettingValid
        {
            get
            {
                try
                {
                    // Checks with ".mp4" and the current time, even for photo configurations. The
                    // 255 limit matches the usual per-name limit of file systems.
                    var testFileName = BuildFileName(DateTime.Now, ".mp4");
                    return CoreHelper.IsValidFileName(testFileName) && testFileName.Length <= 255;
                }
                catch (Exception e)
                {
                    Logging.Debug(e, nameof(IsCurrentSettingValid));
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds the file name according to the configured format.
        /// </summary>
        public string BuildFileName(DateTime dateTime, string extension)
        {
            // Handle FixedName mode
            if (NameMode == FileNameMode.FixedName)
            {
                // In FixedName mode every call gives the same name, so each new photo replaces the
                // previous one. If the fixed name is empty or invalid, the timestamp name is used
                // instead.
                if (!string.IsNullOrWhiteSpace(FixedFileName))
                {
                    var fixedFileName = FixedFileName + extension;
                    if (CoreHelper.IsValidFileName(fixedFileName))
                        return fixedFileName;
                }

                // Fallback to timestamp if fixed name is invalid
                return dateTime.ToString("yyyy-MM-dd_HH-mm-ss") + extension;
            }

            // PrefixDateSuffix mode (current format with hours, minutes, seconds)
            var datePart = dateTime.ToString("yyyy-MM-dd_HH-mm-ss");
            var parts = new List<string>();

            // Add prefix if provided
            if (!string.IsNullOrWhiteSpace(FileNamePrefix))
                parts.Add(FileNamePrefix);

            // Add date and time components
            parts.Add(datePart);

            // Add suffix if provided
            if (!string.IsNullOrWhiteSpace(FileNameSuffix))
                parts.Add(FileNameSuffix);

            // Example: prefix "cam", suffix "door" and 2024-01-02 03:04:05 give
            // "cam_2024-01-02_03-04-05_door.mp4".
            var fileName = string.Join("_", parts) + extension;

            // Ensure the final filename doesn't contain invalid characters
            if (!CoreHelper.IsValidFileName(fileName))
            {
                // If invalid, return default format
                return datePart + extension;
            }

            return fileName;
        }

        /// <summary>
        /// Builds a file name pattern for FFmpeg segment muxer.
        /// </summary>
        public string BuildFileNamePattern(string extension)
        {
            // For segment recording, we need a pattern that includes prefix/date/suffix order
            // Pattern: prefix_%Y-%m-%d_%H-%M-%S_suffix
            var parts = new List<string>();

            // Add prefix first (before date)
            if (!string.IsNullOrWhiteSpace(FileNamePrefix))
                parts.Add(FileNamePrefix);

            // Add date and time components (using FFmpeg strftime format)
            parts.Add("%Y-%m-%d_%H-%M-%S");

            // Add suffix last (after date)
            if (!string.IsNullOrWhiteSpace(FileNameSuffix))
                parts.Add(FileNameSuffix);

            // Keep the date format in step with BuildFileName ("yyyy-MM-dd_HH-mm-ss"), so that
            // segment files and single files are named the same way.
            return string.Join("_", parts) + extension;
        }

        /// <summary>
        /// Gets a preview of what the file name would look like with current settings
        /// </summary>
        [JsonIgnore]
        public string PreviewFileName => BuildFileName(DateTime.Now, "");
    }
}
