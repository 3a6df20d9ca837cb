using System.Xml.Linq;
using EvvaZa.Core;

namespace EvvaZa.Core.Tests;

public class LoggingTests
{
    [Fact]
    public async Task LogLinesAreWrittenWithSecretsMasked()
    {
        CoreFixture.InitializeCore();
        var secret = new SecretString("hunter2-" + Guid.NewGuid().ToString("N"));
        var marker = Guid.NewGuid().ToString("N");

        Logging.Info($"{marker} password is {secret.Value}");
        await Logging.FlushAsync();

        var line = File.ReadAllLines(Logging.LogFilePath).Single(l => l.Contains(marker));
        Assert.Contains($"{marker} password is SECRET", line);
        Assert.DoesNotContain(secret.Value, line);
        Assert.Contains("<L>Info</L>", line);
    }

    [Fact]
    public async Task MessageWithAngleBracketsAndAmpersandIsWrittenAsWellFormedXml()
    {
        CoreFixture.InitializeCore();
        var marker = Guid.NewGuid().ToString("N");

        Logging.Info($"{marker} a < b & c > d");
        await Logging.FlushAsync();

        var line = File.ReadAllLines(Logging.LogFilePath).Single(l => l.Contains(marker));
        Assert.Equal($"{marker} a < b & c > d", XElement.Parse(line).Element(Logging.Message)!.Value);
    }

    [Fact]
    public void NullWarningIsLoggedWithoutThrowing()
    {
        CoreFixture.InitializeCore();
        Logging.Warning(null!);
    }
}
