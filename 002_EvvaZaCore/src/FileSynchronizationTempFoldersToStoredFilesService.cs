using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace EvvaZa.Core
{
    /// <summary>
    /// Turns the files that recording instances write into their temp folders
    /// ({TempDirectoryPath}/{device}_{recording configuration}) into stored files of the configuration,
    /// encrypting them first where the recording configuration asks for it, drops stored files whose
    /// local file is gone, and deletes finished recordings that the configuration's retention no longer keeps.
    /// </summary>
    internal sealed class FileSynchronizationTempFoldersToStoredFilesService : IFileSynchronizationTempFoldersToStoredFilesService
    {
        private readonly object _synchronizationLock = new object();
        private Timer? _timer;
        private bool _disposedValue;

        public void StartOperations()
        {
            Logging.Debug($"{GetType().Name}.StartOperations started");
            // The Player runtime records nothing, so it has no temp folders to pick up.
            if (AppRuntime.AppRuntimeType == AppRuntimeType.Player || CoreInitializer.HasBeenShutdown || _timer != null)
            {
                return;
            }

            IIniConfiguration iniConfig = GlobalShelf.GetFromShelf<IIniConfiguration>();
            int intervalMilliseconds = Math.Max(1, iniConfig.TempFoldersToStoredFilesIntervalSeconds) * 1000;
            int startupDelayMilliseconds = Math.Max(0, iniConfig.ServiceStartupDelaySeconds) * 1000;
            _timer = new Timer(_ => RunSynchronization(), null, startupDelayMilliseconds, intervalMilliseconds);
            Logging.Info($"{GetType().Name} started: temp folders to stored files every {iniConfig.TempFoldersToStoredFilesIntervalSeconds} second(s)");
        }

        private void RunSynchronization()
        {
            if (CoreInitializer.HasBeenShutdown)
            {
                return;
            }

            // A pass still running makes this tick drop out rather than queue behind it.
            if (!Monitor.TryEnter(_synchronizationLock))
            {
                return;
            }

            try
            {
                SynchronizeTempFoldersToStoredFiles();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Error moving temp folders to stored files: {ex}");
            }
            finally
            {
                Monitor.Exit(_synchronizationLock);
            }
        }

        public void SynchronizeTempFoldersToStoredFiles()
        {
            var configuration = GlobalShelf.GetFromShelf<IAppRuntime>().Configuration;
            var storedFiles = configuration.StoredRecordingFiles;

            // Entries whose local file was deleted (temp limit, retention, by hand) are dropped.
            foreach (var storedFile in FileSynchronizationHelper.CreateStableSnapshot(storedFiles, nameof(SynchronizeTempFoldersToStoredFiles)))
            {
                if (storedFile != null && !File.Exists(storedFile.FilePath))
                {
                    Logging.Debug($"{GetType().Name} - Local file of stored file '{storedFile.FileName}' is gone, removing it");
                    storedFiles.Remove(storedFile);
                }
            }

            var knownPaths = FileSynchronizationHelper.CreateStableSnapshot(storedFiles, nameof(SynchronizeTempFoldersToStoredFiles))
                .Where(sf => sf != null)
                .Select(sf => sf.FilePath)
                .ToHashSet(StringComparer.Ordinal);

            foreach (var (device, recordingConfiguration) in configuration.GetAllDevicesAndRecordingConfigurationsPairsRecursively().ToList())
            {
                string tempFolder = Path.Combine(CoreHelper.TempDirectoryPath, RecordingServiceHelper.GetCompositeIdentifier(device, recordingConfiguration));
                if (!Directory.Exists(tempFolder))
                {
                    continue;
                }

                var encryption = recordingConfiguration.SpecificRecordingConfiguration?.RecordingSettings
                    .OfType<RecordingSettingEncryption>()
                    .FirstOrDefault(e => e.IsEncryptionEnabled);
                var retention = recordingConfiguration.SpecificRecordingConfiguration?.RecordingSettings
                    .OfType<RecordingSettingKeepOnlyForXAmountOfTime>()
                    .FirstOrDefault();

                foreach (string filePath in Directory.GetFiles(tempFolder).OrderBy(p => p, StringComparer.Ordinal))
                {
                    try
                    {
                        string path = filePath;
                        if (retention != null && IsSupportedRecordingFile(path) && IsFinishedWriting(path) && !retention.ShouldKeepRecording(GetCreatedAt(path)))
                        {
                            DeleteDueToRetention(path, device, recordingConfiguration, storedFiles);
                            knownPaths.Remove(path);
                            continue;
                        }

                        if (encryption != null && !RecordingSettingEncryption.IsEncryptedFile(path) && IsSupportedRecordingFile(path))
                        {
                            if (!IsFinishedWriting(path))
                            {
                                continue;
                            }

                            string encryptedPath = Path.Combine(tempFolder, encryption.GetEncryptedFileName(Path.GetFileName(path)));
                            if (!encryption.EncryptFile(path, encryptedPath))
                            {
                                Logging.Warning($"{GetType().Name} - Encrypting '{path}' failed, it stays unencrypted in the temp folder");
                                continue;
                            }

                            File.Delete(path);
                            path = encryptedPath;
                        }

                        if (knownPaths.Contains(path))
                        {
                            continue;
                        }

                        IStoredFile? storedFile = CreateStoredFile(path, device, recordingConfiguration);
                        if (storedFile != null)
                        {
                            storedFiles.Add(storedFile);
                            knownPaths.Add(path);
                            Logging.Debug($"{GetType().Name} - Added stored file '{storedFile.FileName}' ({storedFile.Size.Value} bytes)");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        Logging.Warning($"{GetType().Name} - Could not take '{filePath}' into the stored files: {ex}");
                    }
                }
            }
        }

        private void DeleteDueToRetention(string path, IDevice device, IRecordingConfiguration recordingConfiguration, ConcurrentObservableCollection<IStoredFile> storedFiles)
        {
            File.Delete(path);
            foreach (var storedFile in FileSynchronizationHelper.CreateStableSnapshot(storedFiles, nameof(DeleteDueToRetention)).Where(sf => sf != null && sf.FilePath == path).ToList())
            {
                storedFiles.Remove(storedFile);
            }

            string fileName = Path.GetFileName(path);
            Logging.Info($"{GetType().Name} - Deleted '{fileName}' of '{device.Name}' / '{recordingConfiguration.Name}': older than the retention period");
            GlobalShelf.TryGetFromShelf<IEventLogService>()?.AddLogEntry(new RecordingFileDeletedDueToRetentionEventLogEntry(
                DateTime.Now, fileName, device.Name ?? string.Empty, recordingConfiguration.Name ?? string.Empty,
                new[] { device.Identifier, recordingConfiguration.Identifier }));
        }

        /// <summary>
        /// A recording's creation time: the start time in its file name, else its last write time.
        /// </summary>
        private static DateTime GetCreatedAt(string path)
        {
            return TargetStorage.ExtractDateTimeFromFileName(RecordingSettingEncryption.GetFileNameWithoutEncryptionSuffix(Path.GetFileName(path))) ?? File.GetLastWriteTime(path);
        }

        private static bool IsSupportedRecordingFile(string path)
        {
            string ext = Path.GetExtension(RecordingSettingEncryption.GetFileNameWithoutEncryptionSuffix(path)).ToLowerInvariant();
            return ImageStoredFile.SupportedFileExtensions.Contains(ext)
                || AudioStoredFile.SupportedFileExtensions.Contains(ext)
                || VideoStoredFile.SupportedFileExtensions.Contains(ext);
        }

        /// <summary>
        /// A segment is finished once a newer one was started next to it, or it has not changed for a
        /// few seconds.
        /// </summary>
        private static bool IsFinishedWriting(string path)
        {
            return !CoreHelper.IsNewestFileInDirectory(path) || CoreHelper.IsFileStableForRead(path, TimeSpan.FromSeconds(5));
        }

        private static IStoredFile? CreateStoredFile(string path, IDevice device, IRecordingConfiguration recordingConfiguration)
        {
            string fileName = Path.GetFileName(path);
            string ext = Path.GetExtension(RecordingSettingEncryption.GetFileNameWithoutEncryptionSuffix(fileName)).ToLowerInvariant();
            var info = new FileInfo(path);
            DateTime createdAt = GetCreatedAt(path);

            AStoredFile storedFile;
            if (ImageStoredFile.SupportedFileExtensions.Contains(ext))
            {
                storedFile = new ImageStoredFile { FilePath = path, FileName = fileName, Size = new Bytes(info.Length), TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(), SourceTargetStorages = new ObservableCollection<ITargetStorage>() };
            }
            else if (AudioStoredFile.SupportedFileExtensions.Contains(ext))
            {
                storedFile = new AudioStoredFile { FilePath = path, FileName = fileName, Size = new Bytes(info.Length), TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(), SourceTargetStorages = new ObservableCollection<ITargetStorage>() };
            }
            else if (VideoStoredFile.SupportedFileExtensions.Contains(ext))
            {
                storedFile = new VideoStoredFile { FilePath = path, FileName = fileName, Size = new Bytes(info.Length), TargetStorageFileProcesses = new ConcurrentObservableCollection<ITargetStorageFileProcess>(), SourceTargetStorages = new ObservableCollection<ITargetStorage>() };
            }
            else
            {
                // Segment lists, ffmpeg scratch files and the like are not recordings.
                return null;
            }

            storedFile.DeviceIdentifier = device.Identifier;
            storedFile.RecordingConfigurationIdentifier = recordingConfiguration.Identifier;
            storedFile.CreatedAt = createdAt;
            return storedFile;
        }

        private void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _timer?.Dispose();
                    _timer = null;
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
