using EvvaZa.Core;

namespace EvvaZa.Core.Tests;

public class ConfigurationBackupTests
{
    [Fact]
    public void PreUpdateBackupIsListedAndBrokenOrForeignFilesAreRefused()
    {
        CoreFixture.InitializeCore();
        var installation = Path.Combine(CoreFixture.DataDirectory, "installation-" + Guid.NewGuid().ToString("N"));
        var withoutConfiguration = Path.Combine(CoreFixture.DataDirectory, "empty-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(withoutConfiguration);
        var configurationPath = Path.Combine(installation, CoreHelper.ConfigurationFileBaseName + CoreHelper.ConfigurationFileExtension);
        ConfigurationFileSerializer.WriteConfigurationFile(configurationPath, new Configuration());
        var service = GlobalShelf.GetFromShelf<IConfigurationBackupService>();

        var created = service.CreatePreUpdateBackupsForDirectories(new[] { installation, withoutConfiguration });

        var backup = Assert.Single(created);
        Assert.Equal(Path.Combine(installation, "Backups"), Path.GetDirectoryName(backup));
        File.WriteAllText(Path.Combine(installation, "Backups", CoreHelper.ConfigurationFileBaseName + ".2001-01-01_00-00-00" + CoreHelper.ConfigurationFileExtension), "{ broken");
        Assert.Equal(2, service.GetBackupMetadata(configurationPath).Count);
        var valid = Assert.Single(service.GetValidBackups(configurationPath));
        Assert.False(valid.IsEncrypted);
        Assert.Equal(File.ReadAllText(configurationPath), service.ReadValidatedBackup(configurationPath, valid.FileName).Content);
        Assert.Throws<FileNotFoundException>(() => service.ReadValidatedBackup(configurationPath, "../" + Path.GetFileName(configurationPath)));
    }
}
