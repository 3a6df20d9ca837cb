using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Buffers;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using System.Drawing;

namespace EvvaZa.Core;

/// <summary>
/// Compares each accepted frame with the one before it, keeps a rolling log of up to 100 motion
/// events, raises motion and object events, and can write PNG snapshots of frames that crossed the
/// threshold.
/// </summary>
public class MotionDetectionService : IMotionDetectionService, IDisposable
{
    private readonly IObjectDetectionService _objectDetectionService;
    private CancellationTokenSource _cancellationTokenSource;
    private byte[] _previousFrame;
    private bool _isRunning;
    private string _videoSource;

    public event EventHandler<MotionDetectedEventArgs> MotionDetected;
    public event EventHandler<ObjectDetectedEventArgs> ObjectDetected;
    public bool IsRunning => _isRunning;

    private DateTime _lastObjectDetectionTime = DateTime.MinValue;
    private readonly List<MotionDetectionRecordingEvent> _motionLog = new();

    /// <summary>
    /// Configuration for motion detection and object detection behavior
    /// </summary>
    public MotionDetectionConfig Config { get; set; } = new MotionDetectionConfig();

    /// <summary>
    /// Motion detection log showing times when motion was detected
    /// </summary>
    public IReadOnlyList<MotionDetectionRecordingEvent> MotionLog => _motionLog.AsReadOnly();

    public MotionDetectionService() : this(new ObjectDetectionService())
    {
    }

    public MotionDetectionService(IObjectDetectionService objectDetectionService)
    {
        _objectDetectionService = objectDetectionService ?? throw new ArgumentNullException(nameof(objectDetectionService));
    }

    /// <summary>
    /// Manually process a frame for motion and object detection
    /// </summary>
    /// <param name="frameData">Frame data as byte array (RGBA32 format expected)</param>
    /// <param name="width">Frame width in pixels</param>
    /// <param name="height">Frame height in pixels</param>
    public async Task ProcessFrameAsync(byte[] frameData, int width, int height)
    {
        // Frames are ignored until StartAsync has run and after StopAsync, so no baseline frame is
        // stored while stopped.
        if (!_isRunning || frameData == null || frameData.Length == 0)
            return;

        await ProcessFrameDataAsync(frameData, width, height);
    }

    public async Task StartAsync(string videoSource)
    {
        if (_isRunning)
            return;

        _videoSource = videoSource;
        await StartInternalAsync();
    }

    private async Task StartInternalAsync()
    {
        if (_isRunning)
            return;

        _cancellationTokenSource = new CancellationTokenSource();
        // Clearing the baseline means the first frame after a start only becomes the reference and
        // can never count as motion.
        _previousFrame = null;

        // Initialize object detection if enabled
        if (Config.EnableObjectDetection)
        {
            try
            {
                await _objectDetectionService.InitializeAsync();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"Failed to initialize object detection: {ex}");
            }
        }

        // Set last, so frames that arrive while object detection is still initializing are
        // dropped. An initialization failure is logged but does not stop motion detection from
        // starting.
        _isRunning = true;
    }

    /// <summary>
    /// Processes frame data directly without opening a new video source
    /// </summary>
    private async Task ProcessFrameDataAsync(byte[] frameData, int width, int height)
    {
        try
        {
            // The first frame has nothing to compare against. It only becomes the baseline at the
            // end of this method.
            if (_previousFrame != null && frameData != null)
            {
                var motionLevel = CalculateMotionLevel(frameData, _previousFrame);

                // The motion level is a fraction from 0 to 1, so the threshold is on the same
                // scale. A strictly greater value is needed: a level equal to the threshold does
                // not count.
                if (motionLevel > Config.MotionThreshold)
                {
                    var timestamp = DateTime.Now;

                    // Create basic motion detection recording event
                    var recordingEvent = new MotionDetectionRecordingEvent
                    {
                        Timestamp = timestamp,
                        MotionLevel = motionLevel,
                        EventType = "Motion",
                        Description = $"Motion detected with level: {motionLevel:F3}"
                    };

                    _motionLog.Add(recordingEvent);

                    // The oldest event is dropped after each add, so the log never holds more than
                    // 100 entries.
                    if (_motionLog.Count > 100)
                    {
                        _motionLog.RemoveAt(0); // Keep last 100 events
                    }

                    // Always report the motion detection event first
                    var motionEventArgs = new MotionDetectedEventArgs
                    {
                        Timestamp = timestamp,
                        MotionLevel = motionLevel,
                        FrameData = frameData,
                        Description = recordingEvent.Description,
                        PixelFormat = "RGBA32",
                        Width = width,
                        Height = height
                    };

                    // Fire the basic motion detected event immediately
                    MotionDetected?.Invoke(this, motionEventArgs);

                    // Save motion frame asynchronously if enabled
                    Task plainSaveTask = null;
                    if (Config.SaveMotionFrames)
                    {
                        // This snapshot is written even when object detection later finds nothing.
                        // When objects are found, a second annotated snapshot follows with the
                        // same timestamp and therefore the same file name.
                        plainSaveTask = Task.Run(() => SaveMotionFrameFromData(frameData, width, height, timestamp, null));
                    }

                    // Perform object detection if enabled
                    List<DetectedObject> detectedObjects = null;
                    if (Config.EnableObjectDetection)
                    {
                        // Throttle object detection to avoid overloading the system
                        if ((timestamp - _lastObjectDetectionTime).TotalSeconds > 1.0) // Max 1 detection per second
                        {
                            // The time is recorded before the awaited call, so a detection that
                            // fails still blocks the next second.
                            _lastObjectDetectionTime = timestamp;

                            detectedObjects = await _objectDetectionService.DetectObjectsAsync(
                                frameData,
                                width,
                                height,
                                Config.ObjectDetectionConfidence);

                            // Report each detected object as a separate event using the same timestamp
                            foreach (var obj in detectedObjects)
                            {
                                var objectEventArgs = new ObjectDetectedEventArgs
                                {
                                    Timestamp = timestamp, // Use same timestamp as motion event
                                    ObjectType = obj.ObjectType,
                                    Confidence = obj.Confidence,
                                    BoundingBox = obj.BoundingBox,
                                    FrameData = frameData
                                };

                                ObjectDetected?.Invoke(this, objectEventArgs);
                            }
                        }
                    }

                    // Save motion frame with object detection overlays if available
                    if (Config.SaveMotionFrames && detectedObjects != null && detectedObjects.Count > 0)
                    {
                        // This targets the same file name as the plain snapshot saved above. It
                        // runs after that save completes, so the annotated file replaces it.
                        _ = (plainSaveTask ?? Task.CompletedTask).ContinueWith(
                            t => SaveMotionFrameFromData(frameData, width, height, timestamp, detectedObjects),
                            TaskScheduler.Default);
                    }
                }
            }

            // Runs for every frame, including those below the threshold, so motion is always
            // measured against the immediately preceding frame rather than a fixed background.
            _previousFrame = frameData;
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"[MotionDetection] Error processing frame: {ex}");
        }
    }

    private double CalculateMotionLevel(byte[] currentFrame, byte[] previousFrame)
    {
        // A change in size, such as a new resolution, reports no motion for that frame. The new
        // frame then becomes the baseline.
        if (currentFrame.Length != previousFrame.Length)
            return 0.0;

        long totalDifference = 0;
        // Each pixel is 4 bytes. The loop assumes the length is a multiple of 4; otherwise the
        // last partial pixel indexes past the end of the array.
        int pixelCount = currentFrame.Length / 4; // RGBA format

        for (int i = 0; i < currentFrame.Length; i += 4)
        {
            var r1 = currentFrame[i];
            var g1 = currentFrame[i + 1];
            var b1 = currentFrame[i + 2];

            var r2 = previousFrame[i];
            var g2 = previousFrame[i + 1];
            var b2 = previousFrame[i + 2];

            // Calculate difference for this pixel (ignore alpha channel)
            var difference = Math.Abs(r1 - r2) +
                           Math.Abs(g1 - g2) +
                           Math.Abs(b1 - b2);

            // A long holds the sum safely: each pixel adds at most 765, which would overflow an
            // int at around 2.8 million pixels.
            totalDifference += difference;
        }

        // Normalize to 0-1 range (max difference is 255 * 3 per pixel)
        return totalDifference / (pixelCount * 255.0 * 3.0);
    }

    /// <summary>
    /// Save motion frame from raw frame data
    /// </summary>
    private void SaveMotionFrameFromData(byte[] frameData, int width, int height, DateTime timestamp, List<DetectedObject> detectedObjects = null)
    {
        try
        {
            if (!System.IO.Directory.Exists(Config.MotionFramesPath))
            {
                System.IO.Directory.CreateDirectory(Config.MotionFramesPath);
            }

            var framePath = System.IO.Path.Combine(
                Config.MotionFramesPath,
                $"motion_{timestamp:yyyyMMdd_HHmmss_fff}.png");

            using (var bitmap = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul))
            {
                var ptr = bitmap.GetPixels();
                // Copies frameData.Length bytes into the bitmap buffer, so the data must be
                // exactly width × height × 4 bytes.
                System.Runtime.InteropServices.Marshal.Copy(frameData, 0, ptr, frameData.Length);

                using var surface = SKSurface.Create(new SKImageInfo(width, height));
                var canvas = surface.Canvas;

                // Draw the original frame
                canvas.DrawBitmap(bitmap, 0, 0);

                // Draw detected objects on the image if available
                if (detectedObjects != null && detectedObjects.Count > 0)
                {
                    // Set up paint for bounding boxes
                    using var boundingBoxPaint = new SKPaint
                    {
                        Color = SKColors.Red,
                        Style = SKPaintStyle.Stroke,
                        StrokeWidth = 3,
                        IsAntialias = true
                    };

                    // Set up paint for labels
                    using var labelBackgroundPaint = new SKPaint
                    {
                        Color = SKColors.Red.WithAlpha(128),
                        Style = SKPaintStyle.Fill
                    };

                    using var labelTextPaint = new SKPaint
                    {
                        Color = SKColors.White,
                        IsAntialias = true
                    };

                    using var typeface = SKTypeface.FromFamilyName("Arial", SKFontStyleWeight.Bold, SKFontStyleWidth.Normal, SKFontStyleSlant.Upright);
                    using var font = new SKFont(typeface, 16.0f, 1.0f, 0.0f);

                    // Draw bounding boxes and labels for each detected object
                    foreach (var obj in detectedObjects)
                    {
                        // Draw bounding box
                        var rect = new SKRect(
                            obj.BoundingBox.X,
                            obj.BoundingBox.Y,
                            obj.BoundingBox.X + obj.BoundingBox.Width,
                            obj.BoundingBox.Y + obj.BoundingBox.Height);

                        canvas.DrawRect(rect, boundingBoxPaint);

                        // Prepare label text
                        var labelText = $"{obj.ObjectType} ({obj.Confidence:P0})";

                        // Measure text size
                        var textBounds = new SKRect();
                        // Bounds are measured from the baseline, so Height is the full glyph
                        // extent used to size the label box.
                        font.MeasureText(labelText, out textBounds, labelTextPaint);

                        // Create label background rectangle (positioned above the bounding box)
                        var labelRect = new SKRect(
                            rect.Left,
                            rect.Top - textBounds.Height - 4,
                            rect.Left + textBounds.Width + 8,
                            rect.Top);

                        // Ensure label doesn't go off the top of the image
                        if (labelRect.Top < 0)
                        {
                            // When the box touches the top edge, the label is moved just inside
                            // the box instead of above it.
                            labelRect = new SKRect(
                                rect.Left,
                                rect.Top + 2,
                                rect.Left + textBounds.Width + 8,
                                rect.Top + textBounds.Height + 6);
                        }

                        // Draw label background
                        canvas.DrawRect(labelRect, labelBackgroundPaint);

                        // Draw label text
                        canvas.DrawText(labelText, labelRect.Left + 4, labelRect.Bottom - 4, SKTextAlign.Left, font, labelTextPaint);
                    }
                }

                // Save the image
                using var image = surface.Snapshot();
                // PNG is lossless, so the quality value of 90 has no effect on the output.
                using var data = image.Encode(SKEncodedImageFormat.Png, 90);
                // Create truncates an existing file, so a second image written to the same name
                // fully replaces the earlier one.
                using var stream = System.IO.File.Create(framePath);
                data.SaveTo(stream);
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error($"[MotionDetection] Error saving motion frame: {ex}");
        }
    }

    public async Task StopAsync()
    {
        if (!_isRunning)
            return;

        _isRunning = false;

        _cancellationTokenSource?.Cancel();

        // Fixed wait; nothing here observes the cancelled token or waits on the background save
        // tasks.
        await Task.Delay(200); // Give time for processing to finish

        _previousFrame = null;
        _videoSource = null;
    }

    /// <summary>
    /// Get the current frame data for external processing (e.g., object detection)
    /// </summary>
    /// <returns>Current frame data as byte array, or empty array if not available</returns>
    public async Task<byte[]> GetCurrentFrameAsync()
    {
        return _previousFrame ?? new byte[0];
    }

    public void Dispose()
    {
        // Blocks the calling thread for up to 5 seconds while stopping. The object detection
        // service is disposed afterward even if the wait times out.
        StopAsync().Wait(5000);
        _objectDetectionService?.Dispose();
    }
}
