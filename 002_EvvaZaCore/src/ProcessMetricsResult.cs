/*
 * Holds CPU percent and memory in MB for EvvaZa and the summed ffmpeg processes, with their count.
 */
namespace EvvaZa.Core;

public class ProcessMetricsResult
{
    public double EvvaZaCpuPercent { get; set; }
    public long EvvaZaMemoryMB { get; set; }
    public double FfmpegTotalCpuPercent { get; set; }
    public long FfmpegTotalMemoryMB { get; set; }
    public int FfmpegProcessCount { get; set; }
}
