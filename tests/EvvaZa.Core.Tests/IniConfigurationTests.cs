using EvvaZa.Core;

namespace EvvaZa.Core.Tests;

public class IniConfigurationTests
{
    [Fact]
    public void SettingsAreWrittenToTheIniFileAndReadBack()
    {
        CoreFixture.InitializeCore();
        var ini = new IniConfiguration();
        ini.DeleteEventLogsAfterXDays = 12;

        Assert.Contains("DeleteEventLogsAfterXDays = 12", File.ReadAllText(CoreHelper.IniConfigurationFilePath));
        Assert.Equal(12, new IniConfiguration().DeleteEventLogsAfterXDays);

        ini.DeleteEventLogsAfterXDays = 0;
        Assert.Equal(1, new IniConfiguration().DeleteEventLogsAfterXDays);
        ini.DeleteEventLogsAfterXDays = 30;
    }

    [Fact]
    public void FractionalMaximumTempDirectorySizeReadsBack()
    {
        CoreFixture.InitializeCore();
        var ini = new IniConfiguration();
        var previous = ini.MaximumTempDirectorySize;
        ini.MaximumTempDirectorySize = (Gibibytes)2.5;

        Assert.Equal(2.5, new IniConfiguration().MaximumTempDirectorySize.Value);
        ini.MaximumTempDirectorySize = previous;
    }
}
