/*
 * Keeps the application configuration in an undo/redo state history and writes it to the default
 * configuration file and a backup whenever that history raises StateChanged. Saves are requested
 * either immediately or through a 500 ms debounced one-shot timer. A timer that ticks every minute
 * requests debounced saves once the auto-save interval in IIniConfiguration has elapsed.
 * Encryption uses the password stored in the configuration and falls back to a transient in-memory
 * password that is set when an encrypted file is loaded. The static AppRuntimeType must be set
 * before construction, because the constructor reads it to decide whether auto-save runs.
 */
using System;
using System.IO;
using System.Threading;



namespace EvvaZa.Core
{
    /// <summary>
    /// Represents a application runtime.
    /// </summary>
    public class AppRuntime : IAppRuntime
    {
        /// <summary>
        /// Created once in the constructor in the folder of the default configuration file, and
        /// given the same serialized text as the main file.
        /// </summary>
        private readonly BackupStrategy _backupStrategy;
        /// <summary>
        /// One-shot timer for the pending debounced save, replaced on every request and touched
        /// only while _saveLock is held.
        /// </summary>
        private Timer? _saveDebounceTimer;
        private Timer? _autoSaveTimer;
        /// <summary>
        /// Kept only in this object and used when the configuration holds no password of its own;
        /// whitespace-only input is stored as null.
        /// </summary>
        private SecretString? _transientConfigurationEncryptionPassword;

#nullable enable
        /// <summary>
        /// Gets or sets the application runtime type.
        /// </summary>
        public static AppRuntimeType AppRuntimeType { get; set; }

        /// <summary>
        /// Gets the configuration.
        /// </summary>
        public Configuration Configuration => this.ConfigurationStateHistory.StateObject;

        /// <summary>
        /// The persistence object state history.
        /// </summary>
        public ManagedSerializedState<Configuration> ConfigurationStateHistory { get; }


        /// <summary>
        /// Gets the application start time.
        /// </summary>
        public DateTime ApplicationStartTime => this.applicationStartTime;


        /// <summary>
        /// Captured when this instance is constructed, not when the process started.
        /// </summary>
        private DateTime applicationStartTime = DateTime.Now;

        /// <summary>
        /// Sync root for auto-save due-time evaluation, separate from <see cref="_saveLock"/>.
        /// </summary>
        private readonly object _autoSaveLock = new object();

        /// <summary>
        /// Reference time for the auto-save interval, reset when the timer starts, so the first
        /// auto-save waits a full interval.
        /// </summary>
        private DateTime _lastAutoSaveUtc = DateTime.MinValue;

        /// <summary>
        /// Each save request restarts this delay, so a burst of requests produces one save 500 ms
        /// after the last request.
        /// </summary>
        private readonly TimeSpan _saveDebounceInterval = TimeSpan.FromMilliseconds(500);
        private readonly object _saveLock = new object();

        /// <summary>
        /// Initializes the object.
        /// </summary>
        public AppRuntime()
        {
            Logging.Debug($"{GetType().Name}.Constructor started - AppRuntimeType: {AppRuntimeType}");
            var defaultConfiguration = new Configuration();
            // The history depth comes from the IIniConfiguration on GlobalShelf, so that
            // configuration must be available there before this constructor runs.
            var maximumNumberOfStates = GlobalShelf.GetFromShelf<IIniConfiguration>().MaximumNumberOfPersistenceObjectStates;
            Logging.Debug($"{GetType().Name}.Constructor - MaximumNumberOfPersistenceObjectStates: {maximumNumberOfStates}");
            ConfigurationStateHistory = new ManagedSerializedState<Configuration>(defaultConfiguration, maximumNumberOfStates);
            // Every change the history publishes is written to disk by this handler, which ties
            // saving state to writing the file.
            ConfigurationStateHistory.StateChanged += PersistenceObject_StateChanged;

            // GetDirectoryName returns null for a root path, and that null is replaced by an empty
            // string here.
            var backupDirectory = Path.GetDirectoryName(CoreHelper.DefaultConfigurationFilePath) ?? string.Empty;
            Logging.Debug(GetType().Name + ".Constructor - BackupDirectory: " + backupDirectory);
            _backupStrategy = new BackupStrategy(backupDirectory);

            StartAutoSaveTimer();

            Logging.Debug($"{GetType().Name}.Constructor completed - ApplicationStartTime: {ApplicationStartTime}");
        }

        /// <summary>
        /// Called when persistence object state changed.
        /// </summary>
        private void PersistenceObject_StateChanged(object? sender, EventArgs e)
        {
            Logging.Debug($"{GetType().Name}.PersistenceObject_StateChanged started - Configuration.IsEmpty: {Configuration.IsEmpty}");
            // An empty configuration is never written, so the file and its backup keep their last
            // non-empty content.
            if (Configuration.IsEmpty)
            {
                Logging.Debug(GetType().Name + ".PersistenceObject_StateChanged - Configuration is empty, skipping save");
                return;
            }

            // The configuration's own password takes precedence, and the transient one is used
            // only when it is blank; a blank result means plain text is written.
            var effectivePassword = GetEffectiveConfigurationEncryptionPassword();
            var hasEncryption = !string.IsNullOrWhiteSpace(effectivePassword);
            Logging.Debug($"{GetType().Name}.PersistenceObject_StateChanged - HasEncryption: {hasEncryption}, FilePath: {CoreHelper.DefaultConfigurationFilePath}");
            Logging.Debug(GetType().Name + ".PersistenceObject_StateChanged - Saving " + (hasEncryption ? "encrypted" : "unencrypted") + " configuration");

            // Serializing once gives the main file and the backup identical text, and the main
            // file is written first.
            var serializedConfiguration = ConfigurationFileSerializer.Serialize(ConfigurationStateHistory.StateObject, effectivePassword);
            ConfigurationFileSerializer.WriteTextAtomically(CoreHelper.DefaultConfigurationFilePath, serializedConfiguration);
            _backupStrategy.SaveBackup(serializedConfiguration, Path.GetFileName(CoreHelper.DefaultConfigurationFilePath));

            Logging.Debug(GetType().Name + ".PersistenceObject_StateChanged - Configuration and backup saved");
        }

        /// <summary>
        /// Clears the cached data.
        /// </summary>
        public void ClearCachedData()
        {
        }

        /// <summary>
        /// Undoes the configuration.
        /// </summary>
        public void UndoPersistenceObject()
        {
            ClearCachedData();
            // Acts on whichever runtime is registered on GlobalShelf.
            GlobalShelf.GetFromShelf<IAppRuntime>().ConfigurationStateHistory.UndoState();
        }

        /// <summary>
        /// Redoes the configuration.
        /// </summary>
        public void RedoPersistenceObject()
        {
            ClearCachedData();
            GlobalShelf.GetFromShelf<IAppRuntime>().ConfigurationStateHistory.RedoState();
        }

        /// <summary>
        /// Resets the configuration.
        /// </summary>
        public void ResetPersistenceObject()
        {
            ClearCachedData();
            CoreInitializer.TryKillOldProcesses();
            GlobalShelf.GetFromShelf<IAppRuntime>().ConfigurationStateHistory.ClearAndSetNewState(new Configuration());
            CoreInitializer.TryKillOldProcesses();
        }

        /// <summary>
        /// Clears states and load configuration.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void ClearStatesAndLoadConfiguration(string filePath)
        {
            // The file is read before any state changes, so if loading throws, the history and the
            // transient password stay as they were.
            var configuration = ConfigurationFileSerializer.LoadPlainFromFile(filePath);
            // After a plain load, later saves are unencrypted unless the loaded configuration
            // carries its own password.
            SetTransientConfigurationEncryptionPassword(null);
            CoreInitializer.TryKillOldProcesses();
            ConfigurationStateHistory.ClearAndSetNewState(configuration);
            CoreInitializer.TryKillOldProcesses();
        }

        /// <summary>
        /// Clears previous states and loads an encrypted configuration while retaining the transient password.
        /// </summary>
        public void ClearStatesAndLoadEncryptedConfiguration(string filePath, SecretString password)
        {
            // Null, empty and whitespace-only passwords are rejected before the file is opened.
            if (string.IsNullOrWhiteSpace(password))
            {
                throw new ArgumentException("Encryption password is required.", nameof(password));
            }

            var configuration = ConfigurationFileSerializer.LoadEncryptedFromFile(filePath, password);
            // Stored only after a successful load, so later saves encrypt again with the same
            // password when the configuration stores none.
            SetTransientConfigurationEncryptionPassword(password);
            CoreInitializer.TryKillOldProcesses();
            ConfigurationStateHistory.ClearAndSetNewState(configuration);
            CoreInitializer.TryKillOldProcesses();
        }
        /// <summary>
        /// Casts the FilePath to string and delegates to the string overload; the encrypted
        /// overload below does the same.
        /// </summary>
        public void ClearStatesAndLoadConfiguration(FilePath filePath) => ClearStatesAndLoadConfiguration((string)filePath);

        public void ClearStatesAndLoadEncryptedConfiguration(FilePath filePath, SecretString password) => ClearStatesAndLoadEncryptedConfiguration((string)filePath, password);
#nullable disable
        /// <summary>
        /// Saves the persistence object state (debounced — saves 500ms after last call).
        /// </summary>
        public void SavePersistenceObjectState()
        {
            using (LockHelper.Enter(_saveLock, true, null))
            {
                // Disposing the pending timer cancels its save. For example, calls at 0, 200 and
                // 400 ms give one save at about 900 ms.
                _saveDebounceTimer?.Dispose();
                _saveDebounceTimer = new Timer(_ =>
                {
                    using (LockHelper.Enter(_saveLock, true, null))
                    {
                        try
                        {
                            SavePersistenceObjectStateCore();
                        }
                        finally
                        {
                            // Runs even when the save fails, so _saveDebounceTimer is null
                            // whenever no save is pending.
                            _saveDebounceTimer?.Dispose();
                            _saveDebounceTimer = null;
                        }
                    }
                }, null, _saveDebounceInterval, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>saves the current configuration state immediately, bypassing the debounce timer.</summary>
        public void SavePersistenceObjectStateImmediately()
        {
            // Cancels any pending debounced save and saves on the calling thread, under the same
            // lock, so it cannot overlap a save driven by the timer.
            using (LockHelper.Enter(_saveLock, true, null))
            {
                _saveDebounceTimer?.Dispose();
                _saveDebounceTimer = null;
                SavePersistenceObjectStateCore();
            }
        }

        private void SavePersistenceObjectStateCore()
        {
            // Failures are logged and swallowed, so neither callers nor the timer thread see an
            // exception from a save.
            try
            {
                ConfigurationStateHistory.SaveCurrentState();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Failed to save persistence object state: {ex}");
            }
        }

        /// <summary>Stores the current process-only configuration encryption password.</summary>
        public void SetTransientConfigurationEncryptionPassword(SecretString password)
        {
            _transientConfigurationEncryptionPassword = string.IsNullOrWhiteSpace(password) ? null : password;
        }

        /// <summary>Gets the current process-only configuration encryption password.</summary>
        public SecretString GetTransientConfigurationEncryptionPassword() => _transientConfigurationEncryptionPassword;

        private SecretString GetEffectiveConfigurationEncryptionPassword()
        {
            // A whitespace-only stored password counts as none; the transient password returned in
            // that case may be null.
            if (!string.IsNullOrWhiteSpace(Configuration.ConfigurationEncryptionPassword))
            {
                return Configuration.ConfigurationEncryptionPassword;
            }

            return _transientConfigurationEncryptionPassword;
        }

        /// <summary>
        /// Starts the automatic save timer.
        /// </summary>
        private void StartAutoSaveTimer()
        {
            // Player runtimes get no auto-save timer at all.
            if (AppRuntimeType == AppRuntimeType.Player)
            {
                return;
            }

            _lastAutoSaveUtc = DateTime.UtcNow;
            // The first tick comes one minute after construction and the timer then ticks every
            // minute; each tick checks on its own whether a save is due.
            _autoSaveTimer = new Timer(_ =>
            {
                try
                {
                    if (CoreInitializer.HasBeenShutdown)
                    {
                        return;
                    }

                    var cfg = GlobalShelf.TryGetFromShelf<IIniConfiguration>();
                    if (cfg == null)
                    {
                        return;
                    }

                    using (LockHelper.Enter(_autoSaveLock, true, null))
                    {
                        // While auto-save is off the reference time keeps moving, so turning it
                        // back on waits a full interval before the next save.
                        if (!cfg.AutoSaveEnabled)
                        {
                            _lastAutoSaveUtc = DateTime.UtcNow;
                            return;
                        }

                        // Intervals below one minute are raised to one. Example: with the last
                        // save at 10:00 and an interval of 5, a tick at 10:04 returns and the tick
                        // at 10:05 saves.
                        var intervalMinutes = Math.Max(1, cfg.AutoSaveInterval);
                        var now = DateTime.UtcNow;
                        if (now - _lastAutoSaveUtc < TimeSpan.FromMinutes(intervalMinutes))
                        {
                            return;
                        }

                        // The reference time moves forward under _autoSaveLock before the save, so
                        // overlapping ticks cannot both pass the check.
                        _lastAutoSaveUtc = now;
                    }

                    // Runs outside _autoSaveLock and only schedules a debounced save, so the write
                    // happens about 500 ms later.
                    SavePersistenceObjectState();
                }
                catch (Exception ex)
                {
                    // An exception that escaped a timer callback would end the process, so each
                    // failure in a tick is logged as a warning instead.
                    Logging.Debug(ex);
                    Logging.Warning($"{GetType().Name}.StartAutoSaveTimer failed: {ex}");
                }
            }, null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
        }
#nullable enable




    }
}
