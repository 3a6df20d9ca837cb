// Stand-in camera stream for runs and tests: not part of the program.
// Starts stubs/RtspSource/start.sh (RTSP server on 127.0.0.1 fed by ffmpeg, H.264/AAC) on a free port
// and stops it again on Dispose, so a test can hand its URL to OnvifDeviceStandIn.Start.
using System.Diagnostics;

namespace OnvifDevice;

public sealed class RtspTestSource : IDisposable
{
    public string Url { get; }
    public int Port { get; }

    RtspTestSource(string url)
    {
        Url = url;
        Port = new Uri(url).Port;
    }

    /// <summary>Starts the stream (port 0 = a free port) and returns once ffprobe reads video and audio from it.</summary>
    public static RtspTestSource Start(int port = 0, string name = "cam")
    {
        var output = RunScript("start.sh", $"{port} {name}", TimeSpan.FromSeconds(120), out var exitCode);
        var url = output.Split('\n', StringSplitOptions.RemoveEmptyEntries).LastOrDefault()?.Trim();
        if (exitCode != 0 || url == null || !url.StartsWith("rtsp://"))
            throw new InvalidOperationException($"RTSP source did not start (exit {exitCode}): {output}");
        return new RtspTestSource(url);
    }

    public void Dispose() => RunScript("stop.sh", Port.ToString(), TimeSpan.FromSeconds(30), out _);

    static string RunScript(string script, string arguments, TimeSpan timeout, out int exitCode)
    {
        var psi = new ProcessStartInfo("bash", $"\"{Path.Combine(ScriptFolder(), script)}\" {arguments}")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            RedirectStandardInput = true,
            UseShellExecute = false,
        };
        using var process = Process.Start(psi)!;
        process.StandardInput.Close();
        var stderr = process.StandardError.ReadToEndAsync();
        var stdout = process.StandardOutput.ReadToEndAsync();
        if (!process.WaitForExit(timeout))
        {
            process.Kill(true);
            throw new TimeoutException($"{script} took longer than {timeout}");
        }
        exitCode = process.ExitCode;
        return stdout.Result + stderr.Result;
    }

    /// <summary>stubs/RtspSource: the folder recorded at build time, else found by walking up from the output or current folder.</summary>
    static string ScriptFolder()
    {
        var built = typeof(RtspTestSource).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
            .Cast<System.Reflection.AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == "RtspSourceFolder")?.Value;
        if (built != null && File.Exists(Path.Combine(built, "start.sh"))) return built;
        foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
        {
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "stubs", "RtspSource");
                if (File.Exists(Path.Combine(candidate, "start.sh"))) return candidate;
            }
        }
        throw new DirectoryNotFoundException("stubs/RtspSource/start.sh not found above " + AppContext.BaseDirectory);
    }
}
