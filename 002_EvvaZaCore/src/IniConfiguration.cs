/*
 * Keeps the program's settings in one section of an INI file and exposes each one as a typed
 * property. The constructor parses the file into a shared IniData object. Getters read text from
 * it through the GetEvvaZa helpers, which parse the text and fall back to defaults, and many
 * getters then clamp the result into a range. Each setter writes formatted text back into the same
 * object and calls Save, which rewrites the whole file, so a change is persisted as soon as it is
 * made. All access to the in-memory data is serialized by locking on that one IniData instance,
 * and the helpers expect the caller to already hold that lock.
 */
using System.Globalization;
using IniParser;
using IniParser.Model;
namespace EvvaZa.Core;

/// <summary>
/// Every property reads and writes keys of the single section named by the EvvaZa constant. A
/// property without a setter can only be changed by editing the file.
/// </summary>
public class IniConfiguration : IIniConfiguration
{
    /// <summary>
    /// Name of the only section this class reads or writes. SanitizeComputerName also uses it as
    /// the last-resort computer name.
    /// </summary>
    private const string EvvaZa = "EvvaZa";

    /// <summary>
    /// Public so other code can use the same values the getters fall back to. Each getter that uses
    /// one of these also substitutes it for a non-positive stored value.
    /// </summary>
    public const int DefaultTransferQueueCompletedEntriesToShow = 512;
    public const int DefaultMaxConcurrentTargetStorageTransfersGlobal = 23;
    public const int DefaultMaxConcurrentTargetStorageTransfersPerTargetStorage = 3;
    public const int DefaultTargetStorageTimeoutSeconds = 1800;
    public const double DefaultGlobalUIScale = 1.0;
    public const double DefaultCamerasPageZoomLevel = 0.9;

    /// <summary>
    /// Shared by TryLoad and Save. Save locks on it inside the data lock, so any code that takes
    /// both locks must take them in the order data, then parser.
    /// </summary>
    protected FileIniDataParser parser;
    /// <summary>
    /// Initialized to an empty object so lock(data) never receives null, and a missing file simply
    /// yields all defaults.
    /// </summary>
    protected IniData data { get; set; } = new IniData();
    /// <summary>
    /// Field initializers run before the constructor body, so the path is already set when the
    /// constructor calls TryLoad.
    /// </summary>
    protected string configurationFilePath = CoreHelper.IniConfigurationFilePath;


    public IniConfiguration()
    {
        // The parser must exist before TryLoad runs, because TryLoad reads through it.
        parser = new FileIniDataParser();
        TryLoad();
    }

    protected void TryLoad()
    {
        // Checked before the lock. When the file is absent the current data is left as it is,
        // which at construction means every getter returns its default.
        var fileExists = File.Exists(configurationFilePath);
        // Locks on the data object before reading. The loaded contents are copied into that same
        // object, so every lock keeps using one instance.
        lock (data)
        {
            CoreHelper.TryCatchLogAndIgnore(() =>
            {
                if (fileExists)
                {
                    // The file is parsed into a separate object first. If ReadFile throws, the
                    // Clear below is never reached and the current settings stay in memory.
                    var loaded = parser.ReadFile(configurationFilePath);
                    // Clearing before merging drops keys that were removed from the file since the
                    // last load; Merge alone would keep the stale ones.
                    data.Sections.Clear();
                    data.Merge(loaded);
                }
            });
        }
    }

    /// <summary>
    /// Writes the whole in-memory data to the file. Setters call it while already holding
    /// lock(data). Monitor locks are reentrant on the same thread, so the nested lock here does not
    /// block them.
    /// </summary>
    protected void Save()
    {
        Logging.Debug($"{GetType().Name}.Save started - ConfigurationFilePath: {configurationFilePath}");

        lock (data)
        {
            lock (parser)
            {
                // Failures are logged and swallowed. A setter still returns normally, and its new
                // value stays in memory, even when the file could not be written.
                try
                {
                    Logging.Debug($"{GetType().Name}.Save - Writing {data?.Sections?.Count ?? 0} sections to configuration file");
                    parser.WriteFile(configurationFilePath, data);

                    //increases stability
                    GC.Collect();

                    Logging.Debug($"{GetType().Name}.Save completed - Configuration saved successfully");
                }
                catch (Exception ex)
                {
                    Logging.Error(ex);
                    Logging.Debug($"{GetType().Name}.Save - Exception occurred: {ex}");
                }
            }
        }
    }

    /// <summary>
    /// Reads the raw text without taking a lock. Every caller in this class holds lock(data) first,
    /// directly or through a property getter.
    /// </summary>
    protected bool TryGetEvvaZaKey(
        string key,
        out string value)
    {
        // Keys are looked up as "Section.Key", with everything living in the single EvvaZa
        // section.
        return data.TryGetKey($"{EvvaZa}.{key}", out value);
    }

    /// <summary>
    /// Turns "absent" into null, which the typed readers below treat as missing.
    /// </summary>
    protected string GetEvvaZaKey(string key)
    {
        if (!TryGetEvvaZaKey(key, out var value))
            return null;

        return value;
    }
    /// <summary>
    /// Whitespace-only values also count as missing. For example, setting OnvifDiscoveryAddress to
    /// an empty string reads back as the broadcast default.
    /// </summary>
    protected string GetEvvaZaString(string key, string defaultValue)
    {
        var value = GetEvvaZaKey(key);

        if (!string.IsNullOrWhiteSpace(value))
            return value;

        return defaultValue;
    }

    /// <summary>
    /// Uses the same fallback whether the key is missing or its text does not parse.
    /// </summary>
    protected bool GetEvvaZaBool(string key, bool defaultValue)
    {
        return GetEvvaZaBool(key, defaultValue, defaultValue);
    }

    /// <summary>
    /// Keeps absent or blank text apart from unparsable text. bool.TryParse accepts only "True" or
    /// "False" in any case. So for ShowAlwaysInTheTaskbar a missing key gives true, while a stored
    /// "yes" or "1" gives false.
    /// </summary>
    protected bool GetEvvaZaBool(string key, bool missingDefaultValue, bool invalidDefaultValue)
    {
        if (!TryGetEvvaZaKey(key, out var value) || string.IsNullOrWhiteSpace(value))
            return missingDefaultValue;

        if (!bool.TryParse(value, out var result))
            return invalidDefaultValue;

        return result;
    }

    protected int GetEvvaZaInt32(string key, int defaultValue)
    {
        return GetEvvaZaInt32(key, defaultValue, defaultValue);
    }

    /// <summary>
    /// Only a null lookup counts as missing. An empty or blank value is passed to the parser, so
    /// which default it yields depends on what TryParseInt32Invariant returns.
    /// </summary>
    protected int GetEvvaZaInt32(string key, int missingDefaultValue, int invalidDefaultValue)
    {
        var value = GetEvvaZaKey(key);

        if (value == null)
            return missingDefaultValue;

        if (!CoreHelper.TryParseInt32Invariant(value, out int result))
            return invalidDefaultValue;

        return result;
    }

    /// <summary>
    /// One fallback covers both missing and unparsable text.
    /// </summary>
    protected double GetEvvaZaDouble(string key, double defaultValue)
    {
        var value = GetEvvaZaKey(key);

        if (value == null)
            return defaultValue;

        // Commas become periods before the invariant parse, so a value written as "1,25" under a
        // comma-decimal culture reads as 1.25.
        value = value.Replace(",", ".");

        if (!CoreHelper.TryParseDoubleInvariant(value, out var result))
            return defaultValue;

        return result;
    }

    /// <summary>
    /// This overload of Enum.TryParse is case-sensitive and also accepts numeric text. "1" yields
    /// the value 1 even when no member defines it, while "release" falls back to the default.
    /// </summary>
    protected TEnum GetEvvaZaEnum<TEnum>(string key, TEnum defaultValue)
        where TEnum : struct, Enum
    {
        var value = GetEvvaZaKey(key);

        if (!string.IsNullOrWhiteSpace(value) &&
            Enum.TryParse<TEnum>(value, out var result))
            return result;

        return defaultValue;
    }

    /// <summary>
    /// Removes a key from the EvvaZa section and saves only when something was removed. A missing
    /// section or key returns false without touching the file.
    /// </summary>
    public bool RemoveKey(string key)
    {
        lock (data)
        {
            if (data.Sections.ContainsSection(EvvaZa) &&
                data[EvvaZa].ContainsKey(key))
            {
                data[EvvaZa].RemoveKey(key);
                Save();
                return true;
            }

            return false;
        }
    }

	public bool AutoSaveEnabled
	{
		get
		{
			lock (data)
			{
				// A missing, blank or unparsable value reads as true.
				return GetEvvaZaBool("AutoSaveEnabled", true);
			}
		}
		set
		{
			lock (data)
			{
				// Stored via bool.ToString as "True" or "False", which GetEvvaZaBool parses back.
				data[EvvaZa]["AutoSaveEnabled"] = value.ToString();
				Save();
			}
		}
	}

	public int AutoSaveInterval
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("AutoSaveInterval", 15);
                // Zero and negative values read back as 1, including ones written by the setter,
                // which stores its input unchecked. A missing or unparsable key gives 15.
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["AutoSaveInterval"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public int MaxAutoSaveAgeDays
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("MaxAutoSaveAgeDays", 31);
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["MaxAutoSaveAgeDays"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public int MaxAutoSaveCopies
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("MaxAutoSaveCopies", 5);
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["MaxAutoSaveCopies"] = value.ToStringInvariant();
				Save();
			}
		}
	}

    public int MaximumNumberOfPersistenceObjectStates
    {
        get
        {
            lock (data)
            {
                // nameof keeps the file key identical to the property name, so renaming the
                // property also renames the key and leaves existing entries unread.
                var value = GetEvvaZaInt32(nameof(MaximumNumberOfPersistenceObjectStates), 23);
                return value <= 0 ? 1 : value;
            }
        }
        set
        {
            lock (data)
            {
                data[EvvaZa][nameof(MaximumNumberOfPersistenceObjectStates)] = value.ToStringInvariant();
                Save();
            }
        }
    }

    public UpdateChannel SelectedUpdateChannel
    {
        get
        {
            lock (data)
            {
                // Stored by member name via ToString and read back through GetEvvaZaEnum; a name
                // that does not parse falls back to Release.
                return GetEvvaZaEnum(nameof(SelectedUpdateChannel), UpdateChannel.Release);
            }
        }
        set
        {
            lock (data)
            {
                data[EvvaZa][nameof(SelectedUpdateChannel)] = value.ToString();
                Save();
            }
        }
    }

    /// <summary>
    /// Read-only here, so only the file can change it. Values at or below zero read as 1, and a
    /// missing key gives 120.
    /// </summary>
    public int DeviceConnectTimeout
    {
        get
        {
            lock (data)
            {
                var value = GetEvvaZaInt32("DeviceConnectTimeout", 120);
                return value <= 0 ? 1 : value;
            }
        }
    }

	public int DeleteEventLogsAfterXDays
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("DeleteEventLogsAfterXDays", 30);
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["DeleteEventLogsAfterXDays"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public int MaxEventLogEntries
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("MaxEventLogEntries", 1000);
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["MaxEventLogEntries"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public int DeleteRecordingFileMetadataArchiveEntriesAfterXDays
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("DeleteRecordingFileMetadataArchiveEntriesAfterXDays", 30);
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["DeleteRecordingFileMetadataArchiveEntriesAfterXDays"] = value.ToStringInvariant();
				Save();
			}
		}
	}
                    
	public Gibibytes MaximumTempDirectorySize
	{
		get
		{
            lock (data)
            {
                // Parsed as a double so fractional sizes survive. Non-positive values become 1
                // before the cast to Gibibytes, and the default is 23.
                var value = GetEvvaZaDouble("MaximumTempDirectorySize", 23);
                return (Gibibytes)(value <= 0 ? 1 : value);
            }
		}
		set
		{
			lock (data)
			{
				// Writes the wrapped number with invariant formatting so that the comma-tolerant
				// reader parses it back.
				data[EvvaZa]["MaximumTempDirectorySize"] = value.Value.ToStringInvariant();
				Save();
			}
		}
	}

    public bool RestartHasBeenRequested
    {
        get
        {
            lock (data)
            {
                return GetEvvaZaBool("RestartHasBeenRequested", false);
            }
        }
        set
        {
            lock (data)
            {
                data[EvvaZa]["RestartHasBeenRequested"] = value.ToString();
                Save();
            }
        }
    }

	public int StorageCleanupIntervalMinutes
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("StorageCleanupIntervalMinutes", 5);
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["StorageCleanupIntervalMinutes"] = value.ToStringInvariant();
				Save();
			}
		}
	}

    public int TargetStorageFilesUpdateIntervalMinutes
    {
        get
        {
            lock (data)
            {
                // Unlike most intervals in this class, the parsed value is returned with no lower
                // bound, so 0 or negative values reach callers.
                return GetEvvaZaInt32(nameof(TargetStorageFilesUpdateIntervalMinutes), 5);
            }
        }
        set
        {
            lock (data)
            {
                data[EvvaZa][nameof(TargetStorageFilesUpdateIntervalMinutes)] = value.ToStringInvariant();
                Save();
            }
        }
    }

    public int GlobalTargetTransferSpeedLimitKibPerSecond
    {
        get
        {
            lock (data)
            {
                // Negative values collapse to 0, both on read and in the setter below.
                var value = GetEvvaZaInt32(nameof(GlobalTargetTransferSpeedLimitKibPerSecond), 0);
                return value <= 0 ? 0 : value;
            }
        }
        set
        {
            lock (data)
            {
                var channelLimitKibPerSecond = value <= 0 ? 0 : value;
                data[EvvaZa][nameof(GlobalTargetTransferSpeedLimitKibPerSecond)] = channelLimitKibPerSecond.ToStringInvariant();
                Save();
                // The limiter is updated only after the value is persisted, and still inside the
                // lock. Concurrent setters therefore reach the limiter in the same order in which
                // they wrote the file.
                TargetTransferSpeedLimiter.UpdateLimitFromValue(channelLimitKibPerSecond);
            }
        }
    }

    public int MaxConcurrentTargetStorageTransfersGlobal
    {
        get
        {
            lock (data)
            {
                var value = GetEvvaZaInt32(nameof(MaxConcurrentTargetStorageTransfersGlobal), DefaultMaxConcurrentTargetStorageTransfersGlobal);
                // Non-positive values fall back to the default rather than to 1. The setter
                // applies the same rule, so setting 0 stores 23.
                return value <= 0 ? DefaultMaxConcurrentTargetStorageTransfersGlobal : value;
            }
        }
        set
        {
            lock (data)
            {
                var normalizedValue = value <= 0 ? DefaultMaxConcurrentTargetStorageTransfersGlobal : value;
                data[EvvaZa][nameof(MaxConcurrentTargetStorageTransfersGlobal)] = normalizedValue.ToStringInvariant();
                Save();
            }
        }
    }

    public int MaxConcurrentTargetStorageTransfersPerTargetStorage
    {
        get
        {
            lock (data)
            {
                var value = GetEvvaZaInt32(nameof(MaxConcurrentTargetStorageTransfersPerTargetStorage), DefaultMaxConcurrentTargetStorageTransfersPerTargetStorage);
                return value <= 0 ? DefaultMaxConcurrentTargetStorageTransfersPerTargetStorage : value;
            }
        }
        set
        {
            lock (data)
            {
                var normalizedValue = value <= 0 ? DefaultMaxConcurrentTargetStorageTransfersPerTargetStorage : value;
                data[EvvaZa][nameof(MaxConcurrentTargetStorageTransfersPerTargetStorage)] = normalizedValue.ToStringInvariant();
                Save();
            }
        }
    }

    public int TargetStorageTimeoutSeconds
    {
        get
        {
            lock (data)
            {
                // Falls back through two older key names, in order, while the lookup so far is
                // absent or blank. The first non-blank value wins even if it then fails to parse.
                var value = GetEvvaZaKey(nameof(TargetStorageTimeoutSeconds));
                if (string.IsNullOrWhiteSpace(value))
                    value = GetEvvaZaKey("TargetStorageTransferTimeoutSeconds");
                if (string.IsNullOrWhiteSpace(value))
                    value = GetEvvaZaKey("TargetStorageOperationTimeoutSeconds");

                // Unparsable or non-positive text gives 1800. Positive values below 5 are raised
                // to 5; for example, a stored 3 under TargetStorageTransferTimeoutSeconds reads as
                // 5.
                if (!CoreHelper.TryParseInt32Invariant(value ?? string.Empty, out var seconds) || seconds <= 0)
                    return DefaultTargetStorageTimeoutSeconds;

                return Math.Max(5, seconds);
            }
        }
        set
        {
            lock (data)
            {
                // Mirrors the getter: -1 stores 1800 and 3 stores 5. Only the current key is
                // written, so the older keys stay in the file but are shadowed from then on.
                var normalizedValue = value <= 0 ? DefaultTargetStorageTimeoutSeconds : Math.Max(5, value);
                data[EvvaZa][nameof(TargetStorageTimeoutSeconds)] = normalizedValue.ToStringInvariant();
                Save();
            }
        }
    }

	public bool DebugMode
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("DebugMode", false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["DebugMode"] = value.ToString();
				Save();
			}
		}
	}

	public bool ExtendedLogging
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("ExtendedLogging", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["ExtendedLogging"] = value.ToString();
				Save();
			}

			// Pushed to Logging after the lock is released and after Save, so logging switches
			// even if the write failed. The getter never pushes the value.
			Logging.IsExtendedLogging = value;
		}
	}

	public bool TerminateAllFfmpegProcessesOnTheSystemToPreventProgramErrors
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("TerminateAllFfmpegProcessesOnTheSystemToPreventProgramErrors", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["TerminateAllFfmpegProcessesOnTheSystemToPreventProgramErrors"] = value.ToString();
				Save();
			}
		}
	}

	public bool TerminateAllGo2rtcProcessesOnTheSystemToPreventProgramErrors
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("TerminateAllGo2rtcProcessesOnTheSystemToPreventProgramErrors", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["TerminateAllGo2rtcProcessesOnTheSystemToPreventProgramErrors"] = value.ToString();
				Save();
			}
		}
	}

	public bool RestartCLIDaemonIfRunningBeforeAndKilledByAnotherInstance
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("RestartCLIDaemonIfRunningBeforeAndKilledByAnotherInstance", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["RestartCLIDaemonIfRunningBeforeAndKilledByAnotherInstance"] = value.ToString();
				Save();
			}
		}
	}

	public bool RestartAPIServerIfRunningBeforeAndKilledByAnotherInstance
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("RestartAPIServerIfRunningBeforeAndKilledByAnotherInstance", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["RestartAPIServerIfRunningBeforeAndKilledByAnotherInstance"] = value.ToString();
				Save();
			}
		}
	}

	public bool HideAutostartInfoPanel
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("HideAutostartInfoPanel", false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["HideAutostartInfoPanel"] = value.ToString();
				Save();
			}
		}
	}

	public bool HidePacemakerInfoPanel
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("HidePacemakerInfoPanel", false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["HidePacemakerInfoPanel"] = value.ToString();
				Save();
			}
		}
	}

    public int TempFoldersToStoredFilesIntervalSeconds
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("TempFoldersToStoredFilesIntervalSeconds", 10);
                // Non-positive values fall back to the default of 10 rather than to 1.
                return value <= 0 ? 10 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["TempFoldersToStoredFilesIntervalSeconds"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public int TargetStoragesToStoredFilesIntervalMinutes
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("TargetStoragesToStoredFilesIntervalMinutes", 15);
                return value <= 0 ? 1 : value;
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["TargetStoragesToStoredFilesIntervalMinutes"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public bool RememberEncryptionPasswordInSession
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("RememberEncryptionPasswordInSession", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["RememberEncryptionPasswordInSession"] = value.ToString();
				Save();
			}
		}
	}

	public int WebPlayerStorageAutoRefreshIntervalMinutes
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("WebPlayerStorageAutoRefreshIntervalMinutes", 60);
                // The getter maps values below 1 to 60, but the setter maps them to 1. So setting
                // 0 stores and reads back 1, while a 0 edited into the file reads as 60.
                return value < 1 ? 60 : value;
            }
		}
		set
		{
			lock (data)
			{
				// Creates the section first so the indexer assignment below has a section to write
				// into.
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				var normalizedValue = value < 1 ? 1 : value;
				data[EvvaZa]["WebPlayerStorageAutoRefreshIntervalMinutes"] = normalizedValue.ToStringInvariant();
				Save();
			}
		}
	}

	public string PlayerStorageOrderIdentifiers
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaKey("PlayerStorageOrderIdentifiers") ?? string.Empty;
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				// Blank input removes the key instead of storing whitespace, and the getter then
				// returns an empty string. Save runs even when nothing changed.
				if (!string.IsNullOrWhiteSpace(value))
					data[EvvaZa]["PlayerStorageOrderIdentifiers"] = value;
				else if (data[EvvaZa].ContainsKey("PlayerStorageOrderIdentifiers"))
					data[EvvaZa].RemoveKey("PlayerStorageOrderIdentifiers");

				Save();
			}
		}
	}

	public Guid? MobilePlayerSelectedStorageIdentifier
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaKey("MobilePlayerSelectedStorageIdentifier");
				// Guid.TryParse returns false for null, so a missing or malformed key reads as no
				// selection.
				return Guid.TryParse(value, out var identifier) ? identifier : null;
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				if (value.HasValue)
					data[EvvaZa]["MobilePlayerSelectedStorageIdentifier"] = value.Value.ToString();
				else if (data[EvvaZa].ContainsKey("MobilePlayerSelectedStorageIdentifier"))
					data[EvvaZa].RemoveKey("MobilePlayerSelectedStorageIdentifier");

				Save();
			}
		}
	}

	public DateTime? MobilePlayerSelectedRecordingsDate
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaKey("MobilePlayerSelectedRecordingsDate");
				if (string.IsNullOrWhiteSpace(value))
					return null;

				// The exact format matches what the setter writes, so values stored by this class
				// take this branch.
				if (DateTime.TryParseExact(
					value,
					"yyyy-MM-dd",
					CultureInfo.InvariantCulture,
					DateTimeStyles.AssumeLocal,
					out var date))
				{
					return date.Date;
				}

				// Other invariant date formats still load, with any time of day dropped by .Date.
				if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date))
					return date.Date;

				return null;
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				if (value.HasValue)
					data[EvvaZa]["MobilePlayerSelectedRecordingsDate"] = value.Value.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				else if (data[EvvaZa].ContainsKey("MobilePlayerSelectedRecordingsDate"))
					data[EvvaZa].RemoveKey("MobilePlayerSelectedRecordingsDate");

				Save();
			}
		}
	}

	/// <summary>
	/// Where ONVIF WS-Discovery probes go: "host" (port 3702) or "host:port"; the broadcast address
	/// unless set, 127.0.0.1 for runs on one machine.
	/// </summary>
	public string OnvifDiscoveryAddress
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaString("OnvifDiscoveryAddress", "255.255.255.255");
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["OnvifDiscoveryAddress"] = value;
				Save();
			}
		}
	}

	public bool OnvifDiscoveryEnabled
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("OnvifDiscoveryEnabled", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["OnvifDiscoveryEnabled"] = value.ToString();
				Save();
			}
		}
	}

	public bool RtspDiscoveryEnabled
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("RtspDiscoveryEnabled", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["RtspDiscoveryEnabled"] = value.ToString();
				Save();
			}
		}
	}

	public bool FilterKnownDevices
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("FilterKnownDevices", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["FilterKnownDevices"] = value.ToString();
				Save();
			}
		}
	}

	public bool AutoCheckIPAddressChanges
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("AutoCheckIPAddressChanges", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["AutoCheckIPAddressChanges"] = value.ToString();
				Save();
			}
		}
	}

	public Minutes IPAddressCheckIntervalMinutes
	{
		get
		{
			lock (data)
			{
				// A missing key is passed as an empty string, which gives 60 minutes when the
				// parse fails. A value that does parse is used without any range check.
				return CoreHelper.TryParseDoubleInvariant(GetEvvaZaKey("IPAddressCheckIntervalMinutes") ?? string.Empty, out var minutes) ? (Minutes)minutes : (Minutes)60L;
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["IPAddressCheckIntervalMinutes"] = value.ToString();
				Save();
			}
		}
	}

	public string Language
	{
		get
		{
			lock (data)
			{
				// The default comes from the current culture on each read and is not stored until
				// the setter runs.
				return GetEvvaZaString("Language", CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["Language"] = value;
				Save();
			}
		}
	}

	public string LastOpenFileDialogPath
	{
		get
		{
			lock (data)
			{
				// Falls back to the working directory until a non-blank path has been stored.
				return GetEvvaZaString("LastOpenFileDialogPath", CoreHelper.WorkingDirectoryPath);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["LastOpenFileDialogPath"] = value;
				Save();
			}
		}
	}

	public string LastSaveFileDialogPath
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaString("LastSaveFileDialogPath", CoreHelper.WorkingDirectoryPath);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["LastSaveFileDialogPath"] = value;
				Save();
			}
		}
	}

	public string LastOpenFolderDialogPath
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaString("LastOpenFolderDialogPath", CoreHelper.WorkingDirectoryPath);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["LastOpenFolderDialogPath"] = value;
				Save();
			}
		}
	}

	public string LicenseComputerName
	{
		get
		{
			lock (data)
			{
				// Reading can write here. When the stored name is missing or differs from its
				// sanitized form, the sanitized value is saved, so the first read on a fresh file
				// persists the machine name. For example, "  PC-01  " is trimmed to "PC-01" and
				// saved.
				var value = GetEvvaZaKey("LicenseComputerName");
				var sanitizedValue = SanitizeComputerName(value);
				if (!string.Equals(value, sanitizedValue, StringComparison.Ordinal))
				{
					data[EvvaZa]["LicenseComputerName"] = sanitizedValue;
					Save();
				}

				return sanitizedValue;
			}
		}
		set
		{
			lock (data)
			{
				var sanitizedValue = SanitizeComputerName(value);
				data[EvvaZa]["LicenseComputerName"] = sanitizedValue;
				Save();
			}
		}
	}

	/// <summary>
	/// Blank input takes the machine name, and a blank machine name takes the section name. The
	/// result is trimmed and cut to at most 256 characters, so it is never blank.
	/// </summary>
	private static string SanitizeComputerName(string? value)
	{
		var fallback = Environment.MachineName;
		var normalized = string.IsNullOrWhiteSpace(value) ? fallback : value;
		if (string.IsNullOrWhiteSpace(normalized))
			normalized = EvvaZa;

		var trimmed = normalized.Trim();
		if (trimmed.Length > 256)
			trimmed = trimmed.Substring(0, 256);

		return trimmed;
	}

	public bool AutomaticPreviewUpdate
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("AutomaticPreviewUpdate", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["AutomaticPreviewUpdate"] = value.ToString();
				Save();
			}
		}
	}

	public double GlobalUIScale
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaDouble("GlobalUIScale", DefaultGlobalUIScale);
                return value <= 0 ? DefaultGlobalUIScale : value;
            }
		}
		set
		{
			lock (data)
			{
				// Invariant culture keeps a period as the decimal separator. The reader also
				// accepts comma values, and non-positive results read as 1.0.
				data[EvvaZa]["GlobalUIScale"] = value.ToString(CultureInfo.InvariantCulture);
				Save();
			}
		}
	}

    public double CamerasPageZoomLevel
    {
        get
        {
            lock (data)
            {
                var value = GetEvvaZaDouble(nameof(CamerasPageZoomLevel), DefaultCamerasPageZoomLevel);
                return value <= 0 ? DefaultCamerasPageZoomLevel : value;
            }
        }
        set
        {
            lock (data)
            {
                data[EvvaZa][nameof(CamerasPageZoomLevel)] = value.ToString(CultureInfo.InvariantCulture);
                Save();
            }
        }
    }


	public bool IntroductionHasBeenShown
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("IntroductionHasBeenShown", false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["IntroductionHasBeenShown"] = value.ToString();
                Save();
			}
		}
	}

	public bool NotifyWhenANewVersionIsAvailable
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("NotifyWhenANewVersionIsAvailable", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["NotifyWhenANewVersionIsAvailable"] = value.ToString();
				Save();
			}
		}
	}

	public string? SkippedVersion
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaKey("SkippedVersion");
			}
		}
		set
		{
			lock (data)
			{
				// The getter returns null when this key is absent.
				data[EvvaZa]["SkippedVersion"] = value;
				Save();
			}
		}
	}

	public int MaximumNumberOfSoftwarePageChangesSaved
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaInt32("MaximumNumberOfSoftwarePageChangesSaved", 5);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["MaximumNumberOfSoftwarePageChangesSaved"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public bool ShowWelcomeText
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("ShowWelcomeText", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["ShowWelcomeText"] = value.ToString();
				Save();
			}
		}
	}

	public ThemeMode ThemeMode
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaEnum(nameof(ThemeMode), ThemeMode.System);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa][nameof(ThemeMode)] = value.ToString();
				Save();
			}
		}
	}

	public bool ShowAlwaysInTheTaskbar
	{
		get
		{
			lock (data)
			{
				// A missing or blank value reads as true, but text that is not a boolean reads as
				// false.
				return GetEvvaZaBool("ShowAlwaysInTheTaskbar", true, false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["ShowAlwaysInTheTaskbar"] = value.ToString();
				Save();
			}
		}
	}

	public int VideoWallGridColumns
	{
		get
		{
			lock (data)
			{
				// Returned as parsed, with no range check.
				return GetEvvaZaInt32(nameof(VideoWallGridColumns), 2);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa][nameof(VideoWallGridColumns)] = value.ToStringInvariant();
				Save();
			}
		}
	}

    public int ThumbnailPreviewUpdateIntervalMinutes
    {
        get
        {
            lock (data)
            {
                return GetEvvaZaInt32(nameof(ThumbnailPreviewUpdateIntervalMinutes), 1);
            }
        }
        set
        {
            lock (data)
            {
                data[EvvaZa][nameof(ThumbnailPreviewUpdateIntervalMinutes)] = value.ToStringInvariant();
                Save();
            }
        }
    }

	public bool OtherInstanceSaysThisWindowShouldBeVisible
	{
		get
		{
			// Reloads the file before reading so that a value written to the file elsewhere is
			// seen. This replaces the whole in-memory data with the file's contents, not just this
			// key.
			TryLoad();

			lock (data)
			{
				return GetEvvaZaBool("OtherInstanceSaysThisWindowShouldBeVisible", false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["OtherInstanceSaysThisWindowShouldBeVisible"] = value.ToString();
				Save();
			}
		}
	}

	public int DashboardUpdateIntervalSeconds
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaInt32("DashboardUpdateIntervalSeconds", 60);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["DashboardUpdateIntervalSeconds"] = value.ToStringInvariant();
				Save();
			}
		}
	}

    public int TransferQueueCompletedEntriesToShow
    {
        get
        {
            lock (data)
            {
                var value = GetEvvaZaInt32("TransferQueueCompletedEntriesToShow", DefaultTransferQueueCompletedEntriesToShow);
                // Non-positive stored values read as 512, and the setter stores 512 for them.
                return value <= 0 ? DefaultTransferQueueCompletedEntriesToShow : value;
            }
        }
        set
        {
            lock (data)
            {
                var normalizedValue = value <= 0 ? DefaultTransferQueueCompletedEntriesToShow : value;
                data[EvvaZa]["TransferQueueCompletedEntriesToShow"] = normalizedValue.ToStringInvariant();
                Save();
            }
        }
    }

	public bool DashboardAutoUpdateEnabled
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("DashboardAutoUpdateEnabled", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["DashboardAutoUpdateEnabled"] = value.ToString();
				Save();
			}
		}
	}

	public bool AutoPlayVideoWall
	{
		get
		{
            lock (data)
            {
                return GetEvvaZaBool("AutoPlayVideoWall", false);
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["AutoPlayVideoWall"] = value.ToString();
				Save();
			}
		}
	}

	public bool ShowIdentifier
	{
		get
		{
            lock (data)
            {
                return GetEvvaZaBool("ShowIdentifier", false);
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["ShowIdentifier"] = value.ToString();
				Save();
			}
		}
	}

	public bool StartMinimized
	{
		get
		{
            lock (data)
            {
                return GetEvvaZaBool(nameof(StartMinimized), false);
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa][nameof(StartMinimized)] = value.ToString();
				Save();
			}
		}
	}

	public bool ShowVideoWallWarning
	{
		get
		{
            lock (data)
            {
                return GetEvvaZaBool("ShowVideoWallWarning", false);
            }
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["ShowVideoWallWarning"] = value.ToString();
				Save();
			}
		}
	}

	public bool ShowSplashScreen
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("ShowSplashScreen", true);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["ShowSplashScreen"] = value.ToString();
				Save();
			}
		}
	}

	public int SecondsOfTheStreamUntilASnapshotIsTaken
	{
		get
		{
            lock (data)
            {
                var value = GetEvvaZaInt32("SecondsOfTheStreamUntilASnapshotIsTaken", 3);
                // Read-only; zero or negative values read as the default of 3.
                return value <= 0 ? 3 : value;
            }
		}
    }

	// Autostart Service Settings
	public int ServiceStartupDelaySeconds
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("ServiceStartupDelaySeconds", 10);
				// Only negative values are rejected; 0 is returned as a valid delay.
				return value < 0 ? 10 : value;
			}
		}
	}

	public bool EnableAutoRecordingRestart
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaString("EnableAutoRecordingRestart", "true");
				// Compared as text instead of with bool.TryParse. A missing or blank key gives
				// "true". Any other text except "true" in any case reads as false, so "1" or "yes"
				// mean false.
				return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				// Lower-cased so the file holds "true" or "false", which the comparison above
				// accepts in any case.
				data[EvvaZa]["EnableAutoRecordingRestart"] = value.ToString().ToLowerInvariant();
				Save();
			}
		}
	}

	public int AutoRecordingRestartIntervalInHours
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("AutoRecordingRestartIntervalInHours", 24);
				// Negative values read as 24, but 0 passes through. The setter stores its input
				// unchecked.
				return value < 0 ? 24 : value;
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				data[EvvaZa]["AutoRecordingRestartIntervalInHours"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public bool EnableAutoFileSynchronizationRestart
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaString("EnableAutoFileSynchronizationRestart", "true");
				return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				data[EvvaZa]["EnableAutoFileSynchronizationRestart"] = value.ToString().ToLowerInvariant();
				Save();
			}
		}
	}

	public int AutoFileSynchronizationRestartIntervalInHours
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("AutoFileSynchronizationRestartIntervalInHours", 24);
				return value < 0 ? 24 : value;
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				data[EvvaZa]["AutoFileSynchronizationRestartIntervalInHours"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public int FileSynchronizationStallTimeoutMinutes
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("FileSynchronizationStallTimeoutMinutes", 30);
				// A floor of 5 applies on read and write, so a stored 2 reads as 5 and setting 2
				// stores 5.
				return value < 5 ? 5 : value;
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				var normalizedValue = value < 5 ? 5 : value;
				data[EvvaZa]["FileSynchronizationStallTimeoutMinutes"] = normalizedValue.ToStringInvariant();
				Save();
			}
		}
	}

	// Target Storage Failure Handling
	public int TargetStorageFailureThreshold
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("TargetStorageFailureThreshold", 3);
				// Clamped to 1..10 on read and write: 0 reads as 1 and 15 reads as 10.
				return value < 1 ? 1 : (value > 10 ? 10 : value);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				var normalizedValue = Math.Max(1, Math.Min(10, value));
				data[EvvaZa]["TargetStorageFailureThreshold"] = normalizedValue.ToStringInvariant();
				Save();
			}
		}
	}

	public int TargetStorageFailureCooldownMinutes
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("TargetStorageFailureCooldownMinutes", 5);
				// Clamped to 1..120 on read and write, matching the setter below.
				return value < 1 ? 1 : (value > 120 ? 120 : value);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				var normalizedValue = Math.Max(1, Math.Min(120, value));
				data[EvvaZa]["TargetStorageFailureCooldownMinutes"] = normalizedValue.ToStringInvariant();
				Save();
			}
		}
	}

	public int RecordingStaleSegmentBufferMinutes
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("RecordingStaleSegmentBufferMinutes", 5);
				// The floor equals the default, so a missing key, a stored 0 and a stored 5 all
				// read as 5.
				return value < 5 ? 5 : value;
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				var normalizedValue = value < 5 ? 5 : value;
				data[EvvaZa]["RecordingStaleSegmentBufferMinutes"] = normalizedValue.ToStringInvariant();
				Save();
			}
		}
	}

	// FFmpeg timeout: 40% of retry interval, at most half of it (minimum 5s)
	public int FFmpegConnectionTestTimeoutSeconds
	{
		get
		{
			// With the default 300-second interval this is min(120, max(5, 150)) = 120. The
			// interval getter never returns less than 60, so the 2/5 term is always the smaller
			// one; for example, 60 gives min(24, 30) = 24.
			return Math.Min(TimeBetweenReconnectionAttemptsInSeconds * 2 / 5, Math.Max(5, TimeBetweenReconnectionAttemptsInSeconds / 2));
		}
	}

	// FFmpeg timeout: 50% of retry interval, at most 75% of it (minimum 10s)
	public int FFmpegSnapshotTimeoutSeconds
	{
		get
		{
			// The default 300 gives min(150, max(10, 225)) = 150. At the 60-second floor it gives
			// min(30, 45) = 30. Integer division truncates, so 61 also gives 30.
			return Math.Min(TimeBetweenReconnectionAttemptsInSeconds / 2, Math.Max(10, TimeBetweenReconnectionAttemptsInSeconds * 3 / 4));
		}
	}

	// FFmpeg timeout: 25% of retry interval, minimum 5s
	public int FFmpegFileInfoTimeoutSeconds
	{
		get
		{
			// The default 300 gives 75. The 60-second floor gives 15, so no value the interval
			// getter returns reaches the 5-second minimum.
			return Math.Max(5, TimeBetweenReconnectionAttemptsInSeconds / 4);
		}
	}

	// Recording activity check interval: 50% of retry interval, minimum 15s
	public int RecordingActivityCheckIntervalSeconds
	{
		get
		{
			// The default 300 gives 150. At the 60-second floor the result is 30, which is above
			// the 15-second minimum.
			return Math.Max(15, TimeBetweenReconnectionAttemptsInSeconds / 2);
		}
	}

	public int MaxConsecutiveRecordingFailures
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("MaxConsecutiveRecordingFailures", 3);
				// Values below 1 read as the default 3, but the setter stores 1 for them. So
				// setting 0 reads back 1, while a 0 edited into the file reads as 3. Values above
				// 10 cap at 10 either way.
				return value < 1 ? 3 : (value > 10 ? 10 : value);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				var normalizedValue = Math.Max(1, Math.Min(10, value));
				data[EvvaZa]["MaxConsecutiveRecordingFailures"] = normalizedValue.ToStringInvariant();
				Save();
			}
		}
	}

	public bool AllowDirectCameraFallbackWhenRestreamFails
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("AllowDirectCameraFallbackWhenRestreamFails", true);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				data[EvvaZa]["AllowDirectCameraFallbackWhenRestreamFails"] = value.ToString();
				Save();
			}
		}
	}

	public int TimeBetweenReconnectionAttemptsInSeconds
	{
		get
		{
			lock (data)
			{
				var value = GetEvvaZaInt32("TimeBetweenReconnectionAttemptsInSeconds", 300);
				// Values below 60 are raised to 60 on both read and write. The four derived FFmpeg
				// and activity timings above all scale from this value.
				return value < 60 ? 60 : value;
			}
		}
		set
		{
			lock (data)
			{
				if (value < 60) value = 60;
				data[EvvaZa]["TimeBetweenReconnectionAttemptsInSeconds"] = value.ToStringInvariant();
				Save();
			}
		}
	}

	public bool CameraWorkflowInfoShown
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("CameraWorkflowInfoShown", false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["CameraWorkflowInfoShown"] = value.ToString();
				Save();
			}
		}
	}

	public bool TargetStorageInfoShown
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("TargetStorageInfoShown", false);
			}
		}
		set
		{
			lock (data)
			{
				data[EvvaZa]["TargetStorageInfoShown"] = value.ToString();
				Save();
			}
		}
	}

	public bool LicensePageAutoRefreshEnabled
	{
		get
		{
			lock (data)
			{
				return GetEvvaZaBool("LicensePageAutoRefreshEnabled", true);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				data[EvvaZa]["LicensePageAutoRefreshEnabled"] = value.ToString();
				Save();
			}
		}
	}

	public bool LicenseShareDeviceNames
	{
		get
		{
			lock (data)
			{
				// A missing, blank or unparsable value reads as true.
				return GetEvvaZaBool("LicenseShareDeviceNames", true);
			}
		}
		set
		{
			lock (data)
			{
				if (!data.Sections.ContainsSection(EvvaZa))
					data.Sections.AddSection(EvvaZa);

				data[EvvaZa]["LicenseShareDeviceNames"] = value.ToString();
				Save();
			}
		}
	}
}
