using System.Globalization;
using System.IO;
using System.Text;

namespace EvvaZa.Core;

/// <summary>
/// A backup file found beside a configuration file, dated by its name.
/// </summary>
public sealed record ConfigurationBackupMetadata(string FilePath, string FileName, DateTime CreatedAtUtc, long SizeBytes);

/// <summary>
/// A backup whose content is a valid configuration; IsEncrypted tells whether loading it needs
/// the password.
/// </summary>
public sealed record ConfigurationBackupInfo(string FilePath, string FileName, DateTime CreatedAtUtc, bool IsEncrypted);

/// <summary>
/// The text of a checked backup, ready to be loaded.
/// </summary>
public sealed record ConfigurationBackupContent(string FilePath, string Content, bool IsEncrypted);

/// <summary>
/// Backups of configuration files in the "Backups" folder beside them, in the layout
/// BackupStrategy writes: "name.yyyy-MM-dd_HH-mm-ss.ext". The updater takes one of each
/// configuration before it installs.
/// </summary>
public class ConfigurationBackupService : IConfigurationBackupService
{
    private const string BackupDirectoryName = "Backups";
    private const string TimestampFormat = "yyyy-MM-dd_HH-mm-ss";

    /// <summary>
    /// Returns the backup's path, or null when there is no valid configuration file to back up.
    /// </summary>
    public string CreatePreUpdateBackup(string configurationFilePath)
    {
        if (string.IsNullOrWhiteSpace(configurationFilePath) || !File.Exists(configurationFilePath))
        {
            Logging.Debug($"{GetType().Name}.CreatePreUpdateBackup - No configuration file at: {configurationFilePath}");
            return null;
        }

        var fullPath = Path.GetFullPath(configurationFilePath);
        var content = File.ReadAllText(fullPath, Encoding.UTF8);
        if (ConfigurationFileSerializer.Detect(content) == ConfigurationFileKind.Invalid)
        {
            Logging.Warning($"Configuration file is invalid and was not backed up: {fullPath}");
            return null;
        }

        var backupStrategy = new BackupStrategy(Path.GetDirectoryName(fullPath) ?? string.Empty);
        var backupFilePath = backupStrategy.SaveBackup(content, Path.GetFileName(fullPath));
        Logging.Info($"Configuration backup created before update: {backupFilePath}");
        return backupFilePath;
    }

    public IReadOnlyList<string> CreatePreUpdateBackups(IEnumerable<string> configurationFilePaths)
    {
        var backups = new List<string>();
        foreach (var configurationFilePath in (configurationFilePaths ?? Enumerable.Empty<string>()).Distinct(StringComparer.Ordinal))
        {
            var backupFilePath = CreatePreUpdateBackup(configurationFilePath);
            if (backupFilePath != null)
            {
                backups.Add(backupFilePath);
            }
        }

        return backups;
    }

    /// <summary>
    /// Backs up the configuration file named CoreHelper.ConfigurationFileBaseName in each
    /// directory that has one.
    /// </summary>
    public IReadOnlyList<string> CreatePreUpdateBackupsForDirectories(IEnumerable<string> configurationDirectories)
    {
        var configurationFilePaths = (configurationDirectories ?? Enumerable.Empty<string>())
            .Where(directory => !string.IsNullOrWhiteSpace(directory))
            .Select(directory => Path.GetFullPath(Path.Combine(directory, CoreHelper.ConfigurationFileBaseName + CoreHelper.ConfigurationFileExtension)));
        return CreatePreUpdateBackups(configurationFilePaths);
    }

    /// <summary>
    /// Newest first; files whose names carry no timestamp are left out.
    /// </summary>
    public IReadOnlyList<ConfigurationBackupMetadata> GetBackupMetadata(string configurationFilePath)
    {
        var backupDirectory = GetBackupDirectory(configurationFilePath);
        if (!Directory.Exists(backupDirectory))
        {
            return Array.Empty<ConfigurationBackupMetadata>();
        }

        var fileName = Path.GetFileName(configurationFilePath);
        var nameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
        var extension = Path.GetExtension(fileName);
        var result = new List<ConfigurationBackupMetadata>();
        foreach (var backupFilePath in Directory.GetFiles(backupDirectory, nameWithoutExtension + ".*" + extension))
        {
            var backupFileName = Path.GetFileName(backupFilePath);
            var timestampText = backupFileName.Substring(nameWithoutExtension.Length + 1, backupFileName.Length - nameWithoutExtension.Length - 1 - extension.Length);
            if (!DateTime.TryParseExact(timestampText, TimestampFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var createdAt))
            {
                continue;
            }

            result.Add(new ConfigurationBackupMetadata(backupFilePath, backupFileName, createdAt.ToUniversalTime(), new FileInfo(backupFilePath).Length));
        }

        return result.OrderByDescending(metadata => metadata.CreatedAtUtc).ToList();
    }

    /// <summary>
    /// Backups whose content is a plain or encrypted configuration; broken ones are skipped.
    /// </summary>
    public IReadOnlyList<ConfigurationBackupInfo> GetValidBackups(string configurationFilePath)
    {
        var result = new List<ConfigurationBackupInfo>();
        foreach (var metadata in GetBackupMetadata(configurationFilePath))
        {
            var kind = DetectFileKind(metadata.FilePath);
            if (kind != ConfigurationFileKind.Invalid)
            {
                result.Add(new ConfigurationBackupInfo(metadata.FilePath, metadata.FileName, metadata.CreatedAtUtc, kind == ConfigurationFileKind.Encrypted));
            }
        }

        return result;
    }

    /// <summary>
    /// Reads a backup of this configuration file. Throws when the path is not one of its backups
    /// or the content is not a valid configuration.
    /// </summary>
    public ConfigurationBackupContent ReadValidatedBackup(string configurationFilePath, string backupFilePath)
    {
        if (string.IsNullOrWhiteSpace(backupFilePath))
        {
            throw new ArgumentException("Backup file path is required.", nameof(backupFilePath));
        }

        var fullBackupPath = Path.GetFullPath(Path.Combine(GetBackupDirectory(configurationFilePath), backupFilePath));
        var backup = GetBackupMetadata(configurationFilePath)
            .FirstOrDefault(metadata => string.Equals(Path.GetFullPath(metadata.FilePath), fullBackupPath, StringComparison.Ordinal));
        if (backup == null)
        {
            throw new FileNotFoundException("The file is not a backup of this configuration.", fullBackupPath);
        }

        var content = File.ReadAllText(fullBackupPath, Encoding.UTF8);
        var kind = ConfigurationFileSerializer.Detect(content);
        if (kind == ConfigurationFileKind.Invalid)
        {
            throw new ConfigurationFileFormatException("Configuration backup is invalid or incomplete.");
        }

        return new ConfigurationBackupContent(fullBackupPath, content, kind == ConfigurationFileKind.Encrypted);
    }

    private static string GetBackupDirectory(string configurationFilePath)
    {
        if (string.IsNullOrWhiteSpace(configurationFilePath))
        {
            throw new ArgumentException("Configuration file path is required.", nameof(configurationFilePath));
        }

        return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(configurationFilePath)) ?? string.Empty, BackupDirectoryName);
    }

    private static ConfigurationFileKind DetectFileKind(string filePath)
    {
        try
        {
            return ConfigurationFileSerializer.Detect(File.ReadAllText(filePath, Encoding.UTF8));
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return ConfigurationFileKind.Invalid;
        }
    }
}
