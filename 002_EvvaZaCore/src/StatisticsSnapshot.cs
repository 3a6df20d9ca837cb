/*
 * Immutable set of metrics captured at one moment, with a method that renders them as a single log
 * line. Numbers are formatted with the invariant culture, so the line reads the same under any
 * system locale.
 */
using System.Globalization;

namespace EvvaZa.Core;

public class StatisticsSnapshot
{
    // Device Statistics
    public int TotalDevices { get; init; }

    public int OnlineDevices { get; init; }

    public int OfflineDevices { get; init; }

    public int UnknownDevices { get; init; }

    public double OnlineRatioPercent { get; init; }

    // Storage Statistics
    public double TempFolderUsageGB { get; init; }

    public double TargetStoragesUsageGB { get; init; }

    public double TotalStorageUsageGB { get; init; }

    public int TempFolderRecordings { get; init; }

    public int TargetStoragesRecordings { get; init; }

    public int TotalRecordings { get; init; }

    public int RecordingConfigurations { get; init; }

    public int DistinctTargetStorages { get; init; }

    /// <summary>
    /// The log prints enabled before active, as in "Restream=3/1".
    /// </summary>
    public int RestreamEnabledDevices { get; init; }

    public int RestreamActiveDevices { get; init; }

    /// <summary>
    /// This rate and the transferred rate are written through BinarySizeFormatter rather than as
    /// raw numbers.
    /// </summary>
    public double RecordedBytesPerHour { get; init; }

    public double TransferredBytesPerHour { get; init; }

    // Process Statistics
    public double EvvaZaCpuPercent { get; init; }

    public long EvvaZaMemoryMB { get; init; }

    public double FfmpegTotalCpuPercent { get; init; }

    public long FfmpegTotalMemoryMB { get; init; }

    public int FfmpegProcessCount { get; init; }

    public TimeSpan Uptime { get; init; }

    // System Statistics
    public int LogEntriesCount { get; init; }

    /// <summary>
    /// Returns a formatted log entry containing all collected metrics.
    /// </summary>
    public string ToLogString()
    {
        // The invariant culture keeps a point as the decimal separator; F2 rounds, so 12.345
        // becomes "12.35".
        var tempSize = this.TempFolderUsageGB.ToString("F2", CultureInfo.InvariantCulture);
        var targetSize = this.TargetStoragesUsageGB.ToString("F2", CultureInfo.InvariantCulture);
        var totalSize = this.TotalStorageUsageGB.ToString("F2", CultureInfo.InvariantCulture);
        var onlineRatio = this.OnlineRatioPercent.ToString("F1", CultureInfo.InvariantCulture);
        // The "0.##" pattern shows at most two decimals and drops trailing zeros.
        var recordedPerHour = BinarySizeFormatter.FormatBytesPerHour(this.RecordedBytesPerHour, "0.##");
        var transferredPerHour = BinarySizeFormatter.FormatBytesPerHour(this.TransferredBytesPerHour, "0.##");
        // Only days, hours and minutes are shown, so 1.02:03:59 becomes "1d 2h 3m".
        var uptimeStr = $"{this.Uptime.Days}d {this.Uptime.Hours}h {this.Uptime.Minutes}m";
        var evvaZaCpu = this.EvvaZaCpuPercent.ToString("F1", CultureInfo.InvariantCulture);
        var ffmpegCpu = this.FfmpegTotalCpuPercent.ToString("F1", CultureInfo.InvariantCulture);

        // The sizes are labelled GiB and the memory values MiB, and every field goes on one line
        // in this fixed order.
        return $"Statistics: Devices={this.TotalDevices} (Online={this.OnlineDevices}, Offline={this.OfflineDevices}, Unknown={this.UnknownDevices}, Ratio={onlineRatio}%), " +
               $"Storage={totalSize}GiB (Temp={tempSize}GiB, Target={targetSize}GiB), " +
               $"Recordings={this.TotalRecordings} (Temp={this.TempFolderRecordings}, Target={this.TargetStoragesRecordings}), " +
               $"RecordingConfigs={this.RecordingConfigurations}, TargetStorages={this.DistinctTargetStorages}, " +
               $"Restream={this.RestreamEnabledDevices}/{this.RestreamActiveDevices}, " +
               $"RecordedPerHour={recordedPerHour}, TransferredPerHour={transferredPerHour}, " +
               $"Process: EvvaZa CPU={evvaZaCpu}% Memory={CoreHelper.ToStringInvariant(this.EvvaZaMemoryMB)}MiB, " +
               $"FFmpeg({CoreHelper.ToStringInvariant(this.FfmpegProcessCount)}) CPU={ffmpegCpu}% Memory={CoreHelper.ToStringInvariant(this.FfmpegTotalMemoryMB)}MiB, " +
               $"Uptime={uptimeStr}, LogEntries={this.LogEntriesCount}";
    }
}
