/*
 * Interfaces for creating and driving an external process. An adapter builds an
 * IPlatformCommandProcess from a ProcessStartInfo, and that process delivers output and error
 * lines as string events, with a separate call to begin reading each stream. IProcessHolder also
 * exposes the underlying Process and its StartInfo.
 */
namespace EvvaZa;

public interface IPlatformCommandProcessAdapter
{
    IPlatformCommandProcess Create(System.Diagnostics.ProcessStartInfo startInfo);
}

public interface IPlatformCommandProcess : IDisposable
{
    event Action<string>? OutputDataReceived;

    event Action<string>? ErrorDataReceived;

    bool HasExited { get; }

    int ExitCode { get; }

    void BeginOutputReadLine();

    void BeginErrorReadLine();

    bool Start();

    bool WaitForExit(int milliseconds);

    void Kill();
}

public interface IProcessHolder : IDisposable
{
    bool HasExited { get; }

    int ExitCode { get; }

    void Kill();

    bool WaitForExit(int milliseconds);

    System.Diagnostics.Process Process { get; }

    System.Diagnostics.ProcessStartInfo StartInfo { get; set; }

    bool Start();
}
