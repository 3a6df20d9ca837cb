using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public interface IMotionDetectionService
{
    event EventHandler<MotionDetectedEventArgs> MotionDetected;
    event EventHandler<ObjectDetectedEventArgs> ObjectDetected;
    bool IsRunning { get; }
    MotionDetectionConfig Config { get; set; }
    IReadOnlyList<MotionDetectionRecordingEvent> MotionLog { get; }
    Task StartAsync(string videoSource);
    Task StopAsync();
    Task ProcessFrameAsync(byte[] frameData, int width, int height);
    Task<byte[]> GetCurrentFrameAsync();
}
