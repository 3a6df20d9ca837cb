using EvvaZa.Core;

namespace EvvaZa.Core.Tests;

public class ConfigurationTests
{
    private static IAppRuntime StartWithEmptyConfiguration()
    {
        CoreFixture.InitializeCore();
        var runtime = GlobalShelf.GetFromShelf<IAppRuntime>();
        runtime.SetTransientConfigurationEncryptionPassword(null);
        runtime.ResetPersistenceObject();
        return runtime;
    }

    private static IDeviceGroup AddGroup(IAppRuntime runtime, string name)
    {
        var group = GlobalShelf.GetFromShelf<IDeviceGroupFactory>().Create();
        group.CustomName = name;
        runtime.Configuration.NodeHierarchy.Add(group);
        runtime.SavePersistenceObjectStateImmediately();
        return group;
    }

    private static string FirstName(IAppRuntime runtime) => ((IHasCustomName)runtime.Configuration.NodeHierarchy.Single()).CustomName;

    [Fact]
    public void SaveLoadUndoRedoResetAndBackup()
    {
        var runtime = StartWithEmptyConfiguration();
        var path = CoreHelper.DefaultConfigurationFilePath;
        var backups = Path.Combine(Path.GetDirectoryName(path)!, "Backups");
        var backupsBefore = Directory.Exists(backups) ? Directory.GetFiles(backups).Length : 0;

        var group = AddGroup(runtime, "Ground floor");
        Assert.Equal(ConfigurationFileKind.Plain, ConfigurationFileSerializer.Detect(File.ReadAllText(path)));
        Assert.Contains("Ground floor", File.ReadAllText(path));
        Assert.True(Directory.GetFiles(backups).Length > backupsBefore || Directory.GetFiles(backups).Any(f => File.ReadAllText(f).Contains("Ground floor")));

        group.CustomName = "First floor";
        runtime.SavePersistenceObjectStateImmediately();
        runtime.UndoPersistenceObject();
        Assert.Equal("Ground floor", FirstName(runtime));
        runtime.RedoPersistenceObject();
        Assert.Equal("First floor", FirstName(runtime));

        runtime.ClearStatesAndLoadConfiguration(path);
        Assert.Equal("First floor", FirstName(runtime));
        Assert.False(runtime.ConfigurationStateHistory.IsUndoPossible);

        runtime.ResetPersistenceObject();
        Assert.True(runtime.Configuration.IsEmpty);
    }

    [Fact]
    public void SavedPtzPresetKeepsItsPositionAfterReload()
    {
        var runtime = StartWithEmptyConfiguration();
        var device = GlobalShelf.GetFromShelf<IDeviceFactory>().Create();
        device.PtzSettings = new PtzDeviceSettings();
        device.PtzSettings.Presets.Add(new PtzPresetInfo { Token = "1", PTZPosition = new Onvif.Core.Client.Common.PTZVector { PanTilt = new Onvif.Core.Client.Common.Vector2D { x = 0.25f, y = -0.5f } } });
        runtime.Configuration.NodeHierarchy.Add(device);
        runtime.SavePersistenceObjectStateImmediately();

        runtime.ClearStatesAndLoadConfiguration(CoreHelper.DefaultConfigurationFilePath);

        var preset = Assert.Single(((IDevice)runtime.Configuration.NodeHierarchy.Single()).PtzSettings.Presets);
        Assert.Equal(0.25f, preset.PTZPosition?.PanTilt?.x);
    }

    [Fact]
    public void EncryptedConfigurationNeedsItsPassword()
    {
        var runtime = StartWithEmptyConfiguration();
        var path = CoreHelper.DefaultConfigurationFilePath;
        runtime.SetTransientConfigurationEncryptionPassword("correct horse battery");
        AddGroup(runtime, "Vault room");

        var content = File.ReadAllText(path);
        Assert.Equal(ConfigurationFileKind.Encrypted, ConfigurationFileSerializer.Detect(content));
        Assert.DoesNotContain("Vault room", content);
        Assert.ThrowsAny<Exception>(() => runtime.ClearStatesAndLoadEncryptedConfiguration(path, "wrong password"));
        Assert.Throws<ConfigurationFileFormatException>(() => runtime.ClearStatesAndLoadConfiguration(path));

        runtime.ResetPersistenceObject();
        runtime.ClearStatesAndLoadEncryptedConfiguration(path, "correct horse battery");
        Assert.Equal("Vault room", FirstName(runtime));
        runtime.SetTransientConfigurationEncryptionPassword(null);
    }

    [Fact]
    public void ExportThenImportRestoresTheExportedConfiguration()
    {
        var runtime = StartWithEmptyConfiguration();
        var migration = GlobalShelf.GetFromShelf<IConfigurationFileMigrationService>();
        var exportPath = Path.Combine(CoreFixture.DataDirectory, "export", ConfigurationFileMigrationService.BuildDefaultExportFileName(new DateTime(2025, 1, 2, 3, 4, 5)));
        Assert.EndsWith("_2025-01-02_03-04-05.json", exportPath);

        var group = AddGroup(runtime, "Exported");
        migration.ExportCurrentConfiguration(exportPath);
        Assert.False(migration.IsConfigurationFileEncrypted(exportPath));

        group.CustomName = "Changed after export";
        runtime.SavePersistenceObjectStateImmediately();
        migration.ImportAndOverwriteCurrentConfiguration(exportPath);

        Assert.Equal("Exported", FirstName(runtime));
        Assert.Contains("Exported", File.ReadAllText(CoreHelper.DefaultConfigurationFilePath));

        File.WriteAllText(exportPath, "{ \"NodeHierarchy\": [] }");
        Assert.Throws<ConfigurationFileFormatException>(() => migration.ImportAndOverwriteCurrentConfiguration(exportPath));
    }
}
