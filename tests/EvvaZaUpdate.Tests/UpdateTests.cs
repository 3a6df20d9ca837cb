using System.Diagnostics;
using System.Formats.Tar;
using System.IO.Compression;

namespace EvvaZaUpdate.Tests;

/// <summary>
/// Runs the real EvvaZaUpdate from a copy of its build in a temp install folder. The updater stops
/// every process named EvvaZaCLI, EvvaZaPacemaker, LordeVoServer, ... on the machine, so each run
/// happens in a new PID namespace (unshare, as root) where it sees only the stand-in EvvaZaCLI:
/// a copy of dash whose "EvvaZaCLI daemon start" runs the script "daemon" in the install folder.
/// </summary>
public class UpdateTests : IDisposable
{
    private const string Runner = """
        # Inside the new PID namespace: the stand-in first (when asked), then the updater; waits for its self-copy.
        cd "$1"; shift
        if [ "$START_CLI" = 1 ]; then ./EvvaZaCLI daemon start & while [ ! -s started.txt ]; do sleep 0.05; done; fi
        ./EvvaZaUpdate "$@"
        echo $? > exit.txt
        while pgrep -x EvvaZaUpdate_ol > /dev/null; do sleep 0.1; done
        pgrep -x EvvaZaCLI > running.txt
        """;
    private const string StandInDaemon = """
        echo "$$ $0 $*" >> started.txt
        trap 'echo "$$ stopped" >> started.txt; exit 0' TERM
        while :; do sleep 1; done
        """;

    private readonly string _root = Directory.CreateTempSubdirectory("update-tests").FullName;
    private readonly string _install;

    public UpdateTests()
    {
        _install = Directory.CreateDirectory(Path.Combine(_root, "install")).FullName;
        foreach (var file in Directory.GetFiles(AppContext.BaseDirectory))
        {
            File.Copy(file, Path.Combine(_install, Path.GetFileName(file)));
        }
        File.Copy("/usr/bin/dash", Path.Combine(_install, "EvvaZaCLI"));
        File.WriteAllText(Path.Combine(_install, "daemon"), StandInDaemon + "\n");
        File.WriteAllText(Path.Combine(_install, "version.txt"), "old");
        File.WriteAllText(Path.Combine(_root, "run.sh"), Runner + "\n");
        Directory.CreateDirectory(Path.Combine(_root, "home"));
    }

    public void Dispose() => Directory.Delete(_root, true);

    [Fact]
    public void ZipPackageIsInstalledAndTheStoppedCliRestarted()
    {
        var package = Zip("update.zip", ("version.txt", "new"u8.ToArray()));

        var (exitCode, output) = RunUpdate(true, [], "--UpdateFilePath", package);

        Assert.Equal(0, exitCode);
        Assert.Contains("Starting backup update tool: " + Path.Combine(_install, "EvvaZaUpdate_old"), output);
        Assert.Contains("Update process completed successfully.", output);
        Assert.Equal("new", File.ReadAllText(Path.Combine(_install, "version.txt")));
        Assert.False(File.Exists(package));
        var started = Started();
        Assert.Equal(["daemon start", "stopped", "daemon start"], started.Select(s => s.What));
        Assert.Equal(started[0].Pid, started[1].Pid);
        Assert.Equal(started[2].Pid, Assert.Single(Running()));
    }

    [Fact]
    public void ZipHoldingOneTarIsUnpackedIntoTheInstallFolder()
    {
        using var tar = new MemoryStream();
        using (var writer = new TarWriter(tar, leaveOpen: true))
        {
            writer.WriteEntry(new PaxTarEntry(TarEntryType.RegularFile, "version.txt") { DataStream = new MemoryStream("from tar"u8.ToArray()) });
        }
        var package = Zip("update.zip", ("update.tar", tar.ToArray()));

        var (exitCode, output) = RunUpdate(false, [], "--UpdateFilePath", package);

        Assert.Equal(0, exitCode);
        Assert.Contains("TAR archive extracted successfully", output);
        Assert.Equal("from tar", File.ReadAllText(Path.Combine(_install, "version.txt")));
        Assert.False(File.Exists(Path.Combine(_install, "update.tar")));
        Assert.False(File.Exists(package));
    }

    [Fact]
    public void AppImageIsReplacedAndTheCliRestartedFromIt()
    {
        var appImage = Path.Combine(Directory.CreateDirectory(Path.Combine(_root, "apps")).FullName, "EvvaZa.AppImage");
        File.WriteAllText(appImage, "old image");
        var newImage = "#!/bin/sh\necho \"$*\" >> \"$(dirname \"$0\")/image-started.txt\"\n";
        var package = Path.Combine(_root, "EvvaZa-new.AppImage");
        File.WriteAllText(package, newImage);
        var environment = new Dictionary<string, string> { ["APPIMAGE"] = appImage, ["APPDIR"] = _install };

        var (exitCode, output) = RunUpdate(true, environment, "--UpdateFilePath", package);

        Assert.Equal(0, exitCode);
        Assert.DoesNotContain("EvvaZaUpdate_old", output);
        Assert.Equal(newImage, File.ReadAllText(appImage));
        Assert.False(File.Exists(package));
        Assert.Equal(["daemon start", "stopped"], Started().Select(s => s.What));
        Assert.Equal("--app cli daemon start", File.ReadAllText(Path.Combine(_root, "apps", "image-started.txt")).Trim());
    }

    [Fact]
    public void StartAfterFinishCliStartsTheDaemonOnceInsteadOfTheCapturedOne()
    {
        var package = Zip("update.zip", ("version.txt", "new"u8.ToArray()));

        var (exitCode, output) = RunUpdate(true, [], "--UpdateFilePath", package, "--startAfterFinish", "CLI");

        Assert.Equal(0, exitCode);
        Assert.Contains("Skipping restart of EvvaZaCLI because it was already started explicitly.", output);
        var started = Started();
        Assert.Equal(["daemon start", "stopped", "daemon start"], started.Select(s => s.What));
        Assert.Equal(started[2].Pid, Assert.Single(Running()));
    }

    [Fact]
    public void OptionAndPathInOneArgumentInstallThePackage()
    {
        var package = Zip("update.zip", ("version.txt", "new"u8.ToArray()));

        var (exitCode, output) = RunUpdate(false, [], "--UpdateFilePath " + package);

        Assert.Equal(0, exitCode);
        Assert.Contains("Update process completed successfully.", output);
        Assert.Equal("new", File.ReadAllText(Path.Combine(_install, "version.txt")));
    }

    [Fact]
    public void MissingPackageEndsInTheUpdatersError()
    {
        var (exitCode, output) = RunUpdate(false, [], "--UpdateFilePath", Path.Combine(_root, "missing.zip"));

        Assert.NotEqual(0, exitCode);
        Assert.Contains("Update file path not specified or file does not exist: [" + Path.Combine(_root, "missing.zip") + "]", output);
        Assert.False(File.Exists(Path.Combine(_install, "EvvaZaUpdate_old")));
    }

    [Fact]
    public void BadArgumentsEndInTheParsersError()
    {
        var (exitCode, output) = RunUpdate(false, [], "--UpdateFilePath", Path.Combine(_root, "update.zip"), "--startAfterFinish", "XYZ");

        Assert.Equal(1, exitCode);
        Assert.Contains("Invalid value for --startAfterFinish: XYZ. Valid values are 'CLI' or 'GUI'.", output);
    }

    private string Zip(string name, params (string Name, byte[] Data)[] entries)
    {
        var path = Path.Combine(_root, name);
        using var archive = ZipFile.Open(path, ZipArchiveMode.Create);
        foreach (var (entryName, data) in entries)
        {
            using var stream = archive.CreateEntry(entryName).Open();
            stream.Write(data);
        }
        return path;
    }

    /// <summary>Exit code of the first updater process and the output of both.</summary>
    private (int ExitCode, string Output) RunUpdate(bool startCli, Dictionary<string, string> environment, params string[] args)
    {
        // The parent namespace still sees the stand-in EvvaZaCLI: runs wait for the lock the pacemaker tests take.
        var startInfo = new ProcessStartInfo("flock") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var arg in (string[])[Path.Combine(Path.GetTempPath(), "EvvaZaCLI-stand-in.lock"), "unshare", "--pid", "--fork", "--mount-proc", "--kill-child", "sh", Path.Combine(_root, "run.sh"), _install, .. args])
        {
            startInfo.ArgumentList.Add(arg);
        }
        startInfo.Environment["XDG_CONFIG_HOME"] = Path.Combine(_root, "home");
        startInfo.Environment["START_CLI"] = startCli ? "1" : "0";
        foreach (var (key, value) in environment)
        {
            startInfo.Environment[key] = value;
        }

        using var process = Process.Start(startInfo)!;
        var error = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        if (!process.WaitForExit(60_000))
        {
            process.Kill();
        }
        var text = output.Result + error.Result;
        Assert.True(File.Exists(Path.Combine(_install, "exit.txt")), text);
        return (int.Parse(File.ReadAllText(Path.Combine(_install, "exit.txt"))), text);
    }

    private List<(string Pid, string What)> Started() =>
        File.ReadAllLines(Path.Combine(_install, "started.txt")).Select(line => line.Split(' ', 2)).Select(p => (p[0], p[1])).ToList();

    private string[] Running() => File.ReadAllLines(Path.Combine(_install, "running.txt"));
}
