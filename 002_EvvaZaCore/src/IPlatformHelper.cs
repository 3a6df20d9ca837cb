namespace EvvaZa.Core;

/// <summary>
/// Runs the outside programs the core needs (ffmpeg, go2rtc, 7-Zip) and the few calls that
/// depend on the operating system.
/// </summary>
public interface IPlatformHelper : IDisposable
{
    void Initialize();

    /// <summary>
    /// Runs ffmpeg with the given arguments until it exits or the token is cancelled; true when it
    /// exited with code 0.
    /// </summary>
    bool ExecuteFFmpegCommand(string arguments, out string standardOutput, out string standardError, CancellationToken cancellationToken = default);

    /// <summary>
    /// Starts ffmpeg and returns at once; null when it could not be started.
    /// </summary>
    IProcessHolder? ExecuteFFmpegCommandAsync(string arguments);

    IProcessHolder? ExecuteGo2rtcCommandAsync(string arguments);

    bool Create7ZipFileWithoutCompressionWithPassword(string inputFilePath, string outputFilePath, SecretString password);

    bool Extract7ZipFileWithPassword(string inputFilePath, string outputDirectoryPath, SecretString password);

    bool TryGetMACAddressFromIPAddress(IPAddress ipAddress, out MACAddress? macAddress);

    bool IsOpenCVAvailable();

    bool TryOpenWebsite(string url);
}
