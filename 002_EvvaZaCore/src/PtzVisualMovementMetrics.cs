namespace EvvaZa.Core
{
    /// <summary>
    /// Holds comparison metrics between two bitmaps.
    /// </summary>
    public readonly record struct PtzVisualMovementMetrics(double HistogramDistance, double MeanAbsoluteDifference, double ChangedPixelRatio);
}
