using System.Diagnostics;
using EvvaZa.Pacemaker;
using EvvaZa.Update;

namespace EvvaZaPacemaker.Tests;

/// <summary>
/// The jobs of the pacemaker, with a stand-in EvvaZaCLI (a shell script beside the pacemaker).
/// The waiting time is in minutes, so the supervision runs in-process with a delay provider that
/// the test steps; Ctrl+C and help run the real program.
/// </summary>
public class PacemakerTests
{
    private static readonly string Home = Directory.CreateTempSubdirectory("pacemaker-tests").FullName;
    private static readonly string StandInPath = Path.Combine(AppContext.BaseDirectory, "EvvaZaCLI");

    static PacemakerTests()
    {
        // Logging writes to <XDG_CONFIG_HOME>/EvvaZa/EvvaZa.log.xml; keep it out of the real home.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Home);
        File.WriteAllText(StandInPath, "#!/bin/sh\n# stand-in EvvaZaCLI for the pacemaker tests\necho \"stand-in EvvaZaCLI $*\"\nwhile :; do sleep 1; done\n");
        File.SetUnixFileMode(StandInPath, (UnixFileMode)0b111_101_101); // rwxr-xr-x
    }

    [Fact]
    public async Task RestartsKilledCliOnceGoneForTheWaitingTime()
    {
        using var standInLock = StandIn.Lock();
        var standIn = Process.Start(StandInPath, "daemon start")!;
        var delay = new SteppedDelay();
        using var cts = new CancellationTokenSource();
        var service = new PacemakerBackgroundService(new PacemakerConfiguration { WaitingTimeUntilResuscitationMinutes = 1, StartupDelaySeconds = 0 }, null, delay);
        var run = service.ExecuteAsync(cts.Token);
        try
        {
            await delay.WaitUntilWaitingAsync();
            standIn.Kill(true);
            standIn.WaitForExit();

            // Checks come every 10 s: 60 s missing is reached on the seventh check after the kill.
            await delay.StepAsync(6);
            Assert.Empty(StandIn.Running());
            await delay.StepAsync(1);
            var restarted = Assert.Single(StandIn.Running());
            Assert.NotEqual(standIn.Id, restarted.Id);
        }
        finally
        {
            await StandIn.StopAsync(cts, run);
        }
    }

    [Fact]
    public async Task LeavesRunningCliAlone()
    {
        using var standInLock = StandIn.Lock();
        using var standIn = Process.Start(StandInPath, "daemon start")!;
        var delay = new SteppedDelay();
        using var cts = new CancellationTokenSource();
        var run = new PacemakerBackgroundService(new PacemakerConfiguration { WaitingTimeUntilResuscitationMinutes = 1 }, null, delay).ExecuteAsync(cts.Token);
        try
        {
            await delay.WaitUntilWaitingAsync();
            await delay.StepAsync(12);
            Assert.Equal(standIn.Id, Assert.Single(StandIn.Running()).Id);
        }
        finally
        {
            await StandIn.StopAsync(cts, run);
        }
    }

    [Fact]
    public async Task RedirectOutputLogsTheChildsOutput()
    {
        using var standInLock = StandIn.Lock();
        var delay = new SteppedDelay();
        using var cts = new CancellationTokenSource();
        var config = new PacemakerConfiguration { WaitingTimeUntilResuscitationMinutes = 1, IsChildProcessOutputRedirectionEnabled = true };
        var run = new PacemakerBackgroundService(config, null, delay).ExecuteAsync(cts.Token);
        try
        {
            await delay.WaitUntilWaitingAsync();
            await delay.StepAsync(6);
            Assert.Single(StandIn.Running());
            var expected = "[EvvaZaCLI] stand-in EvvaZaCLI daemon start";
            for (var i = 0; i < 50 && !File.ReadAllText(Logging.LogFilePath).Contains(expected); i++)
            {
                await Logging.FlushAsync();
            }
            Assert.Contains(expected, File.ReadAllText(Logging.LogFilePath));
        }
        finally
        {
            await StandIn.StopAsync(cts, run);
        }
    }

    [Fact]
    public async Task CtrlCEndsThePacemaker()
    {
        using var pacemaker = StartPacemaker("-s", "0");
        var log = Path.Combine(Home, "ctrlc", "EvvaZa", "EvvaZa.log.xml");
        for (var i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains("Watching EvvaZaCLI")); i++)
        {
            await Task.Delay(100);
        }
        Assert.Contains("Watching EvvaZaCLI", File.ReadAllText(log));

        Process.Start("kill", ["-INT", pacemaker.Id.ToString()])!.WaitForExit();

        Assert.True(pacemaker.WaitForExit(10_000));
        Assert.Equal(0, pacemaker.ExitCode);
        Assert.Contains("Received Ctrl+C signal", File.ReadAllText(log));
    }

    [Fact]
    public void HelpPrintsUsage()
    {
        using var pacemaker = StartPacemaker("-h");
        var output = pacemaker.StandardOutput.ReadToEnd();
        Assert.True(pacemaker.WaitForExit(10_000));
        Assert.Contains("A process monitor that ensures EvvaZa CLI stays running.", output);
        Assert.Contains("-w, --waiting-time <minutes>", output);
    }

    private static Process StartPacemaker(params string[] args)
    {
        var startInfo = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "EvvaZaPacemaker.dll"));
        foreach (var arg in args)
        {
            startInfo.ArgumentList.Add(arg);
        }
        startInfo.Environment["XDG_CONFIG_HOME"] = Directory.CreateDirectory(Path.Combine(Home, "ctrlc")).FullName;
        return Process.Start(startInfo)!;
    }

    /// <summary>Lets each delay end only when the test steps it.</summary>
    private sealed class SteppedDelay : IPacemakerDelayProvider
    {
        private readonly SemaphoreSlim _entered = new(0);
        private readonly SemaphoreSlim _released = new(0);

        public async Task DelayAsync(TimeSpan delay, CancellationToken cancellationToken)
        {
            _entered.Release();
            await _released.WaitAsync(cancellationToken);
        }

        public async Task WaitUntilWaitingAsync() => Assert.True(await _entered.WaitAsync(TimeSpan.FromSeconds(10)));

        public async Task StepAsync(int count)
        {
            for (var i = 0; i < count; i++)
            {
                _released.Release();
                await WaitUntilWaitingAsync();
            }
        }
    }

    private static class StandIn
    {
        /// <summary>
        /// Processes named EvvaZaCLI are machine-wide; other tests that start one can take the same lock file.
        /// </summary>
        public static FileStream Lock()
        {
            var path = Path.Combine(Path.GetTempPath(), "EvvaZaCLI-stand-in.lock");
            for (var deadline = DateTime.UtcNow.AddMinutes(5); ; Thread.Sleep(100))
            {
                try
                {
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException) when (DateTime.UtcNow < deadline)
                {
                }
            }
        }

        public static Process[] Running() =>
            Process.GetProcessesByName("EvvaZaCLI").Where(p => File.ReadAllText($"/proc/{p.Id}/cmdline").Contains(StandInPath)).ToArray();

        public static async Task StopAsync(CancellationTokenSource cts, Task run)
        {
            cts.Cancel();
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => run);
            foreach (var process in Running())
            {
                process.Kill(true);
                process.WaitForExit();
            }
        }
    }
}
