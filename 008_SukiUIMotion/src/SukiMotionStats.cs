using System;

namespace SukiUI.Motion;

/// <summary>
/// Measurements for overhead testing, read from the motion ticker.
/// </summary>
public static class SukiMotionStats
{
    /// <summary>Cumulative dispatch time in ms.</summary>
    public static double TotalDispatchMs => SukiTicker.TotalDispatchMs;
    /// <summary>
    /// Each value is read live from the ticker, so two reads can differ.
    /// </summary>
    public static long DispatchCount => SukiTicker.DispatchCount;
    public static double AverageDispatchMs => SukiTicker.AverageDispatchMs;
    public static TimeSpan Now => SukiTicker.Now;
}
