/*
 * Saves configuration text as timestamped copies in a "Backups" folder under the base path and
 * then prunes that folder. SaveBackup writes the copy first and cleanup runs afterwards, so the
 * new file is always among the backups being judged. Cleanup reads each timestamp back from the
 * file name and keeps backups at coarser steps as they age: all from the last hour, one per hour
 * today, one per day for the last 30 days, and one per month before that. Everything else with the
 * same name and extension is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.IO;
using System.Globalization;

namespace EvvaZa.Core
{
    public class BackupStrategy
    {
        private readonly string _basePath;

        public BackupStrategy(string basePath)
        {
            _basePath = basePath;
        }

        public string SaveBackup(string data, string configurationFileName)
        {
            // Determine save path
            var currentDateTime = DateTime.Now;
            var backupDir = Path.Combine(_basePath, "Backups");
            Directory.CreateDirectory(backupDir);
            // Two saves within the same second build the same file name, so the later one targets
            // the earlier path.
            var backupFilePath = Path.Combine(backupDir, BuildBackupFileName(configurationFileName, currentDateTime));

            // Save the backup file
            ConfigurationFileSerializer.WriteTextAtomically(backupFilePath, data);

            // Cleanup old backups according to strategy
            CleanupOldBackups(backupDir, configurationFileName);

            return backupFilePath;
        }

        private static string BuildBackupFileName(string configurationFileName, DateTime timestamp)
        {
            var nameWithoutExtension = Path.GetFileNameWithoutExtension(configurationFileName);
            var extension = Path.GetExtension(configurationFileName);
            // For "settings.json" this gives "settings.<yyyy-MM-dd_HH-mm-ss>.json", the form that
            // IsOwnBackupFileName and GetDateTimeFromFileName expect.
            return $"{nameWithoutExtension}.{timestamp:yyyy-MM-dd_HH-mm-ss}{extension}";
        }

        // Parse datetime from file name if possible, else fallback to file creation time
        private DateTime GetDateTimeFromFileName(string filePath, string configurationFileName)
        {
            try
            {
                var fileName = Path.GetFileName(filePath);
                var nameWithoutExtension = Path.GetFileNameWithoutExtension(configurationFileName);
                var extension = Path.GetExtension(configurationFileName);

                if (string.IsNullOrWhiteSpace(fileName) ||
                    string.IsNullOrWhiteSpace(nameWithoutExtension) ||
                    string.IsNullOrWhiteSpace(extension) ||
                    !fileName.StartsWith(nameWithoutExtension + ".", StringComparison.OrdinalIgnoreCase) ||
                    !fileName.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                {
                    return File.GetCreationTime(filePath);
                }

                // For "settings.json", dateStart is 8 + 1 = 9. A 33-character backup name gives
                // dateLength 33 - 9 - 5 = 19, the length of the timestamp.
                var dateStart = nameWithoutExtension.Length + 1;
                var dateLength = fileName.Length - dateStart - extension.Length;

                if (dateLength <= 0)
                {
                    return File.GetCreationTime(filePath);
                }

                return DateTime.ParseExact(fileName.Substring(dateStart, dateLength), "yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                // A timestamp that does not parse is logged and the file's creation time is used
                // instead.
                Logging.Debug(ex);
                return File.GetCreationTime(filePath);
            }
        }

        // True when the part between "<name>." and the extension is exactly a backup timestamp.
        private static bool IsOwnBackupFileName(string fileName, string configurationFileName)
        {
            // This only measures lengths and does not check the name prefix. It relies on the
            // search pattern in CleanupOldBackups having already matched "<name>.*<extension>".
            var dateStart = Path.GetFileNameWithoutExtension(configurationFileName).Length + 1;
            var dateLength = fileName.Length - dateStart - Path.GetExtension(configurationFileName).Length;
            // Checking dateLength first keeps Substring within the string for names shorter than
            // the prefix plus the extension.
            return dateLength > 0 &&
                   DateTime.TryParseExact(fileName.Substring(dateStart, dateLength), "yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }

        private void CleanupOldBackups(string backupDir, string configurationFileName)
        {
            try
            {
                DateTime now = DateTime.Now;

                // List all backup files with parsed DateTimes
                var backupFiles = Directory.GetFiles(
                        backupDir,
                        Path.GetFileNameWithoutExtension(configurationFileName) + ".*" + Path.GetExtension(configurationFileName)
                    )
                    .Where(f => IsOwnBackupFileName(Path.GetFileName(f), configurationFileName))
                    .Select(f => new { FileInfo = new FileInfo(f), Timestamp = GetDateTimeFromFileName(f, configurationFileName) })
                    .OrderByDescending(f => f.Timestamp)
                    .ToList();

                if (!backupFiles.Any())
                    return;

                // FileInfo uses reference equality. This set works only because every rule adds
                // the same instances created for backupFiles, which the final Contains check also
                // uses.
                var filesToKeep = new HashSet<FileInfo>();

                // Latest backup per minute, used by the coarser rules
                var latestPerMinute = backupFiles
                    .GroupBy(f => new { f.Timestamp.Year, f.Timestamp.Month, f.Timestamp.Day, f.Timestamp.Hour, f.Timestamp.Minute })
                    .Select(g => g.OrderByDescending(f => f.Timestamp).First())
                    .ToList();

                // Rule 1: Keep ALL backups from last 1 hour
                DateTime oneHourAgo = now.AddMinutes(-60);
                filesToKeep.UnionWith(backupFiles
                    .Where(f => f.Timestamp >= oneHourAgo)
                    .Select(f => f.FileInfo));

                // Rule 2: Keep 1 backup per hour for today (for hours not already covered)
                if (oneHourAgo.Date == DateTime.Today)
                {
                    // Rule 1 covers only part of oneHourAgo.Hour, so that hour is checked too. At
                    // 14:20, oneHourAgo is 13:20, so this checks hours 0 to 13 and keeps each hour's latest backup.
                    for (int h = 0; h <= oneHourAgo.Hour; h++)
                    {
                        var backupForHour = latestPerMinute
                            .Where(f => f.Timestamp.Date == DateTime.Today && f.Timestamp.Hour == h)
                            .OrderByDescending(f => f.Timestamp)
                            .FirstOrDefault();

                        if (backupForHour != null)
                            filesToKeep.Add(backupForHour.FileInfo);
                    }
                }

                // Rule 3: Keep 1 backup per day for the last 30 days (excluding today and already kept backups)
                var lastThirtyDays = Enumerable.Range(1, 30).Select(i => DateTime.Today.AddDays(-i)).ToList();
                foreach (var day in lastThirtyDays)
                {
                    var backupForDay = latestPerMinute
                        .Where(f => f.Timestamp.Date == day.Date)
                        .OrderByDescending(f => f.Timestamp)
                        .FirstOrDefault();

                    if (backupForDay != null)
                        filesToKeep.Add(backupForDay.FileInfo);
                }

                // Rule 4: Keep 1 backup per month for backups older than 30 days (excluding already kept backups)
                var olderBackups = latestPerMinute
                    .Where(f => f.Timestamp.Date < DateTime.Today.AddDays(-30))
                    .GroupBy(f => new { f.Timestamp.Year, f.Timestamp.Month });

                foreach (var group in olderBackups)
                {
                    // Grouping is by calendar month. Two backups from the same month, both older
                    // than 30 days, keep only the later one.
                    var backupForMonth = group.OrderByDescending(f => f.Timestamp).FirstOrDefault();
                    if (backupForMonth != null)
                        filesToKeep.Add(backupForMonth.FileInfo);
                }

                // Delete all backups that are NOT in the "keep" list
                var backupsToDelete = backupFiles
                    .Select(f => f.FileInfo)
                    .Where(f => !filesToKeep.Contains(f))
                    .ToList();

                foreach (var file in backupsToDelete)
                {
                    try
                    {
                        // Each deletion is tried on its own, so one locked file does not stop the
                        // others from being removed.
                        file.Delete();
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                    }
                }
            }
            catch (Exception e)
            {
                // A failure while listing or grouping files is only logged. SaveBackup still
                // returns the new path because the backup has already been written.
                Logging.Debug(e);
            }
        }
    }
}
