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

    [Fact]
    public void CleanupKeepsAnHourlyBackupForTheHourThatBeganMoreThanAnHourAgo()
    {
        var directory = Path.Combine(CoreFixture.DataDirectory, "backup-hours-" + Guid.NewGuid().ToString("N"));
        var backups = Path.Combine(directory, "Backups");
        Directory.CreateDirectory(backups);
        var oneHourAgo = DateTime.Now.AddMinutes(-60);
        var startOfThatHour = oneHourAgo.Date.AddHours(oneHourAgo.Hour);
        var hourly = Path.Combine(backups, "settings." + startOfThatHour.ToString("yyyy-MM-dd_HH-mm-ss") + ".json");
        File.WriteAllText(hourly, "{}");

        new BackupStrategy(directory).SaveBackup("{}", "settings.json");

        Assert.True(File.Exists(hourly));
    }

    [Fact]
    public void CleanupLeavesTheBackupsOfAnotherConfigurationAlone()
    {
        var directory = Path.Combine(CoreFixture.DataDirectory, "backup-other-" + Guid.NewGuid().ToString("N"));
        var backups = Path.Combine(directory, "Backups");
        Directory.CreateDirectory(backups);
        var other = Path.Combine(backups, "settings.old.2001-01-01_00-00-00.json");
        foreach (var day in new[] { 1, 2 })
        {
            var path = Path.Combine(backups, $"settings.old.2001-01-0{day}_00-00-00.json");
            File.WriteAllText(path, "{}");
            File.SetCreationTime(path, new DateTime(2001, 1, day));
            File.SetLastWriteTime(path, new DateTime(2001, 1, day));
        }

        new BackupStrategy(directory).SaveBackup("{}", "settings.json");

        Assert.True(File.Exists(other));
    }
}
