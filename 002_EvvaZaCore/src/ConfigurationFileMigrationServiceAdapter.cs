namespace EvvaZa.Core;

/// <summary>
/// Small adapter exposing the static configuration file migration commands via
/// the same runtime-service access pattern used by the rest of the app.
/// </summary>
public sealed class ConfigurationFileMigrationServiceAdapter : IConfigurationFileMigrationService
{
    /// <summary>
    /// Pure delegation; behaviour and exceptions are those of the static service.
    /// </summary>
    public bool IsConfigurationFileEncrypted(string filePath)
    {
        return ConfigurationFileMigrationService.IsConfigurationFileEncrypted(filePath);
    }

    public void ExportCurrentConfiguration(FilePath destinationFilePath)
    {
        ConfigurationFileMigrationService.ExportCurrentConfiguration(destinationFilePath);
    }

    public void ImportAndOverwriteCurrentConfiguration(FilePath sourceFilePath, SecretString password = null)
    {
        ConfigurationFileMigrationService.ImportAndOverwriteCurrentConfiguration(sourceFilePath, password);
    }
}
