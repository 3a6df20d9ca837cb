using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public interface IObjectDetectionService : IDisposable
{
    Task InitializeAsync(string? modelId = null);

    /// <summary>
    /// Finds objects in a BGRA frame; boxes are in the frame's pixels.
    /// </summary>
    Task<List<DetectedObject>> DetectObjectsAsync(byte[] imageData, int width, int height, double confidenceThreshold = 0.5);
}
