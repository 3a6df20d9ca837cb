using System.Diagnostics;
using System.Text;

namespace EvvaZa.Core;

/// <summary>
/// The platform helper of the Linux programs: ffmpeg and 7z are taken from PATH, go2rtc from PATH
/// or beside the program. Every process goes through ProcessHolderManager, so shutdown kills it.
/// </summary>
public class PlatformHelper : IPlatformHelper
{
    private const string FFmpegFileName = "ffmpeg";
    private const string Go2rtcFileName = "go2rtc";
    private const string SevenZipFileName = "7z";

    public void Initialize()
    {
        Logging.Debug($"{GetType().Name}.Initialize - ffmpeg: {FindOnPath(FFmpegFileName) ?? "not found"}, go2rtc: {FindGo2rtc() ?? "not found"}, 7z: {FindOnPath(SevenZipFileName) ?? "not found"}");
    }

    public bool ExecuteFFmpegCommand(string arguments, out string standardOutput, out string standardError, CancellationToken cancellationToken = default)
        => RunToEnd(FindOnPath(FFmpegFileName) ?? FFmpegFileName, arguments, out standardOutput, out standardError, cancellationToken);

    public IProcessHolder? ExecuteFFmpegCommandAsync(string arguments)
        => StartInBackground(FindOnPath(FFmpegFileName) ?? FFmpegFileName, arguments);

    public IProcessHolder? ExecuteGo2rtcCommandAsync(string arguments)
    {
        var go2rtcPath = FindGo2rtc();
        if (go2rtcPath == null)
        {
            Logging.Error($"{GetType().Name}.ExecuteGo2rtcCommandAsync - go2rtc not found on PATH or in {CoreHelper.CurrentApplicationDirectory}");
            return null;
        }
        return StartInBackground(go2rtcPath, arguments);
    }

    public bool Create7ZipFileWithoutCompressionWithPassword(string inputFilePath, string outputFilePath, SecretString password)
        => RunToEnd(FindOnPath(SevenZipFileName) ?? SevenZipFileName,
            $"a -t7z -mx0 -mhe=on -y \"-p{(string)password}\" \"{outputFilePath}\" \"{inputFilePath}\"", out _, out _, CancellationToken.None);

    public bool Extract7ZipFileWithPassword(string inputFilePath, string outputDirectoryPath, SecretString password)
        => RunToEnd(FindOnPath(SevenZipFileName) ?? SevenZipFileName,
            $"x -y \"-p{(string)password}\" \"-o{outputDirectoryPath}\" \"{inputFilePath}\"", out _, out _, CancellationToken.None);

    /// <summary>
    /// Looks the address up in the kernel's ARP table (/proc/net/arp); only hosts this machine has
    /// talked to recently are found.
    /// </summary>
    public bool TryGetMACAddressFromIPAddress(IPAddress ipAddress, out MACAddress? macAddress)
    {
        macAddress = null;
        try
        {
            if (ipAddress?.Value == null || !File.Exists("/proc/net/arp"))
            {
                return false;
            }
            foreach (var line in File.ReadLines("/proc/net/arp").Skip(1))
            {
                var columns = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (columns.Length >= 4 && columns[0] == ipAddress.Value && columns[3] != "00:00:00:00:00:00")
                {
                    macAddress = new MACAddress(columns[3].ToUpperInvariant());
                    return true;
                }
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
        }
        return false;
    }

    /// <summary>
    /// True when the OpenCvSharp library is loaded with the program.
    /// </summary>
    public bool IsOpenCVAvailable() => Type.GetType("OpenCvSharp.Cv2, OpenCvSharp") != null;

    public bool TryOpenWebsite(string url)
    {
        try
        {
            using var process = Process.Start(new ProcessStartInfo("xdg-open", url) { UseShellExecute = false });
            return process != null;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"{GetType().Name}.TryOpenWebsite - Could not open {url}: {ex.Message}");
            return false;
        }
    }

    public void Dispose()
    {
        ProcessHolderManager.KillAndClearAllProcessHolders();
    }

    private static string? FindGo2rtc()
    {
        var besideProgram = Path.Combine(CoreHelper.CurrentApplicationDirectory, Go2rtcFileName);
        return FindOnPath(Go2rtcFileName) ?? (File.Exists(besideProgram) ? besideProgram : null);
    }

    private static string? FindOnPath(string fileName)
    {
        foreach (var directory in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries))
        {
            var candidate = Path.Combine(directory, fileName);
            if (File.Exists(candidate))
            {
                return candidate;
            }
        }
        return null;
    }

    private static ProcessStartInfo CreateStartInfo(string fileName, string arguments) => new(fileName, arguments)
    {
        UseShellExecute = false,
        CreateNoWindow = true,
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
        RedirectStandardError = true,
    };

    /// <summary>
    /// Runs the program until it exits (it is killed when the token is cancelled); true when it
    /// exited with code 0.
    /// </summary>
    private static bool RunToEnd(string fileName, string arguments, out string standardOutput, out string standardError, CancellationToken cancellationToken)
    {
        var output = new StringBuilder();
        var error = new StringBuilder();
        standardOutput = string.Empty;
        standardError = string.Empty;
        using var processHolder = ProcessHolderManager.CreateProcess(CreateStartInfo(fileName, arguments));
        processHolder.Process.OutputDataReceived += (_, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        processHolder.Process.ErrorDataReceived += (_, e) => { if (e.Data != null) lock (error) error.AppendLine(e.Data); };
        try
        {
            if (!processHolder.Start())
            {
                return false;
            }
            processHolder.Process.BeginOutputReadLine();
            processHolder.Process.BeginErrorReadLine();
            using (cancellationToken.Register(processHolder.Kill))
            {
                processHolder.Process.WaitForExit();
            }
            EvvaZa.ProcessOutputCompletion.WaitForOutputCompletion(processHolder.Process);
            lock (output) standardOutput = output.ToString();
            lock (error) standardError = error.ToString();
            return !cancellationToken.IsCancellationRequested && processHolder.ExitCode == 0;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Warning($"PlatformHelper.RunToEnd - {Path.GetFileName(fileName)} failed: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Starts the program and returns at once; its output goes to the debug log, and standard
    /// input stays open so ffmpeg can be asked to stop with "q".
    /// </summary>
    private static IProcessHolder? StartInBackground(string fileName, string arguments)
    {
        var processHolder = ProcessHolderManager.CreateProcess(CreateStartInfo(fileName, arguments));
        var name = Path.GetFileName(fileName);
        processHolder.Process.OutputDataReceived += (_, e) => { if (e.Data != null) Logging.Debug($"[{name}] {e.Data}"); };
        processHolder.Process.ErrorDataReceived += (_, e) => { if (e.Data != null) Logging.Debug($"[{name}] {e.Data}"); };
        try
        {
            if (!processHolder.Start())
            {
                processHolder.Dispose();
                return null;
            }
            processHolder.Process.BeginOutputReadLine();
            processHolder.Process.BeginErrorReadLine();
            return processHolder;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"PlatformHelper.StartInBackground - {name} could not be started: {ex.Message}");
            processHolder.Dispose();
            return null;
        }
    }
}
