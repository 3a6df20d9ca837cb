/*
 * Moves configuration between the application's default configuration file and user-chosen files,
 * using the runtime taken from the global shelf. Each entry point checks its path first and, where
 * it reads a file, classifies the content with the shared serializer, throwing a format exception
 * on invalid content. Export validates the default file, has the runtime persist its state, then
 * copies the default file or serializes the in-memory configuration. Import validates the source
 * fully before overwriting the default file and asking the runtime to reload.
 */
using System.Globalization;
using System.IO;

namespace EvvaZa.Core;

/// <summary>
/// Exports and imports configuration files. Export and import use the shared
/// configuration serializer so callers do not have to duplicate format or
/// encryption details.
/// </summary>
public static class ConfigurationFileMigrationService
{
    public static string BuildDefaultExportFileName(DateTime timestamp)
    {
        // Invariant culture keeps digits and separators fixed across locales, and dashes and an
        // underscore replace colons, which Windows file names do not allow.
        string timestampText = timestamp.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
        return CoreHelper.ConfigurationFileBaseName + "_" + timestampText + CoreHelper.ConfigurationFileExtension;
    }

    /// <summary>
    /// Returns true only for an encrypted envelope and false for a plain file; a blank path, a
    /// missing file or invalid content throw instead.
    /// </summary>
    public static bool IsConfigurationFileEncrypted(string filePath)
    {
        if (string.IsNullOrWhiteSpace(filePath))
        {
            throw new ArgumentException("Configuration file path is required.", nameof(filePath));
        }

        string fullPath = Path.GetFullPath(filePath);
        if (!File.Exists(fullPath))
        {
            throw new FileNotFoundException("Configuration file does not exist.", fullPath);
        }

        string content = File.ReadAllText(fullPath);
        ConfigurationFileKind fileKind = ConfigurationFileSerializer.Detect(content);
        if (fileKind == ConfigurationFileKind.Invalid)
        {
            throw new ConfigurationFileFormatException("Configuration file is invalid or incomplete.");
        }

        return fileKind == ConfigurationFileKind.Encrypted;
    }

    public static void ExportCurrentConfiguration(string destinationFilePath)
    {
        if (string.IsNullOrWhiteSpace(destinationFilePath))
        {
            throw new ArgumentException("Destination file path is required.", nameof(destinationFilePath));
        }

        IAppRuntime appRuntime = GlobalShelf.GetFromShelf<IAppRuntime>();
        string fullDestinationPath = Path.GetFullPath(destinationFilePath);
        EnsureParentDirectoryExists(fullDestinationPath);

        // Reading the existing default file with the effective password makes the export fail,
        // before anything is saved, when that file cannot be deserialized with the password the
        // runtime currently holds.
        string defaultPath = Path.GetFullPath(CoreHelper.DefaultConfigurationFilePath);
        if (File.Exists(defaultPath))
        {
            SecretString currentPassword = GetEffectiveConfigurationEncryptionPassword(appRuntime);
            ConfigurationFileSerializer.Deserialize(File.ReadAllText(defaultPath), currentPassword);
        }

        appRuntime.SavePersistenceObjectStateImmediately();

        // Existence is checked again rather than reusing the earlier result, so the copy reflects
        // whatever the save left on disk.
        if (File.Exists(defaultPath))
        {
            string defaultContent = File.ReadAllText(defaultPath);
            SecretString currentPassword = GetEffectiveConfigurationEncryptionPassword(appRuntime);
            // The saved text is validated again and then copied unchanged, so the export keeps the
            // default file's plain or encrypted form.
            ConfigurationFileSerializer.Deserialize(defaultContent, currentPassword);

            if (!PathsEqual(defaultPath, fullDestinationPath))
            {
                ConfigurationFileSerializer.WriteTextAtomically(fullDestinationPath, defaultContent);
            }

            return;
        }

        // The normal startup state has no file yet, so export the current in-memory
        // configuration itself while reusing the same serializer and encryption rules.
        WriteConfigurationSnapshot(appRuntime, fullDestinationPath);
    }

    /// <summary>
    /// For an encrypted source a null or blank password makes the validation step throw
    /// ArgumentException before any file or runtime state changes.
    /// </summary>
    public static void ImportAndOverwriteCurrentConfiguration(string sourceFilePath, SecretString password = null)
    {
        if (string.IsNullOrWhiteSpace(sourceFilePath))
        {
            throw new ArgumentException("Source file path is required.", nameof(sourceFilePath));
        }

        string fullSourcePath = Path.GetFullPath(sourceFilePath);
        if (!File.Exists(fullSourcePath))
        {
            throw new FileNotFoundException("Configuration file does not exist.", fullSourcePath);
        }

        string content = File.ReadAllText(fullSourcePath);
        ConfigurationFileKind fileKind = ConfigurationFileSerializer.Detect(content);
        if (fileKind == ConfigurationFileKind.Invalid)
        {
            throw new ConfigurationFileFormatException("Configuration file is invalid or incomplete.");
        }

        bool importedEncrypted = fileKind == ConfigurationFileKind.Encrypted;
        // Validate before mutating any in-memory state or the default file path.
        ConfigurationFileSerializer.Deserialize(content, password);

        string defaultFilePath = Path.GetFullPath(CoreHelper.DefaultConfigurationFilePath);
        EnsureParentDirectoryExists(defaultFilePath);
        if (!PathsEqual(fullSourcePath, defaultFilePath))
        {
            ConfigurationFileSerializer.WriteTextAtomically(defaultFilePath, content);
        }

        IAppRuntime appRuntime = GlobalShelf.GetFromShelf<IAppRuntime>();
        // The runtime reloads from the default path, not the source, with the same password used
        // for validation.
        if (importedEncrypted)
        {
            appRuntime.ClearStatesAndLoadEncryptedConfiguration(defaultFilePath, password);
        }
        else
        {
            appRuntime.ClearStatesAndLoadConfiguration(defaultFilePath);
        }
    }

    private static void WriteConfigurationSnapshot(IAppRuntime appRuntime, string destinationFilePath)
    {
        SecretString effectivePassword = GetEffectiveConfigurationEncryptionPassword(appRuntime);
        ConfigurationFileSerializer.WriteConfigurationFile(destinationFilePath, appRuntime.Configuration, effectivePassword);
    }

    /// <summary>
    /// A non-blank password stored in the configuration wins; otherwise the runtime's transient
    /// password is used, and if that is blank the snapshot is written as plain JSON.
    /// </summary>
    private static SecretString GetEffectiveConfigurationEncryptionPassword(IAppRuntime appRuntime)
    {
        if (!string.IsNullOrWhiteSpace(appRuntime.Configuration.ConfigurationEncryptionPassword))
        {
            return appRuntime.Configuration.ConfigurationEncryptionPassword;
        }

        return appRuntime.GetTransientConfigurationEncryptionPassword();
    }

    private static void EnsureParentDirectoryExists(string filePath)
    {
        string parentDirectory = Path.GetDirectoryName(filePath);
        if (!string.IsNullOrWhiteSpace(parentDirectory))
        {
            Directory.CreateDirectory(parentDirectory);
        }
    }

    /// <summary>
    /// Both sides are expanded to full paths and compared ignoring case, so relative and
    /// differently cased spellings of one file count as equal.
    /// </summary>
    private static bool PathsEqual(string firstPath, string secondPath)
    {
        return string.Equals(Path.GetFullPath(firstPath), Path.GetFullPath(secondPath), StringComparison.OrdinalIgnoreCase);
    }
}
