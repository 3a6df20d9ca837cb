/*
 * A bindable item that holds one camera's identity, RTSP URL, latest frame image, stream size and
 * canvas and layout geometry. Each notifying setter raises PropertyChanged only when the stored
 * value really changes. Doubles use a 0.1 tolerance, strings turn null into empty, and the frame
 * image is compared by reference. Stream width and height can only be set through
 * SetStreamVideoFormat, which also notifies the derived aspect ratio. DelayTime accepts only text
 * that fits a signed-decimal pattern.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

namespace ValneRa.ViewModels;

/// <summary>
/// Element der Slave-Liste für das Haupt-PiP.
/// </summary>
public class SlaveCameraPipItem : INotifyPropertyChanged
{
    /// <summary>
    /// Kept as text starting at "0". The setter's pattern also accepts forms like "", "-" or "1.",
    /// so the value is not always a parseable number.
    /// </summary>
    private string _delayTime = "0";
    private bool _audio;
    private bool _enabled;
    private ImageSource? _frameImage;
    private int _streamVideoWidth;
    private int _streamVideoHeight;
    private double _canvasLeft;
    private double _canvasTop;
    private double _left;
    private double _top;
    private double _width;
    private double _height;
    private bool _pipLayoutInitialized;

    public int CameraId { get; set; }

    public string DisplayId { get; set; } = string.Empty;

    public string Manufacturer { get; set; } = string.Empty;

    public string Model { get; set; } = string.Empty;

    public string SerialNumber { get; set; } = string.Empty;

    private string _rtspUrl = string.Empty;
    public string RtspUrl
    {
        get => _rtspUrl;
        set
        {
            // Null becomes empty, so the getter never returns null, and assigning null over an
            // empty URL raises no event.
            value ??= string.Empty;
            if (_rtspUrl == value)
                return;
            _rtspUrl = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(RtspUrl)));
        }
    }

    public ImageSource? FrameImage
    {
        get => _frameImage;
        set
        {
            // A new ImageSource instance raises a notification even if its pixels are identical.
            // Reassigning the same instance does not.
            if (ReferenceEquals(_frameImage, value))
                return;
            _frameImage = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FrameImage)));
        }
    }

    public int StreamVideoWidth => _streamVideoWidth;

    public int StreamVideoHeight => _streamVideoHeight;

    /// <summary>
    /// Falls back to 16:9 until both dimensions are positive. For example, 1280x720 gives 1.777…
    /// and 640x480 gives 1.333….
    /// </summary>
    public double StreamAspectRatio => _streamVideoWidth > 0 && _streamVideoHeight > 0
        ? (double)_streamVideoWidth / _streamVideoHeight
        : 16.0 / 9.0;

    public void SetStreamVideoFormat(int width, int height)
    {
        // Zero or negative sizes are ignored, so the last valid format, or the 16:9 fallback,
        // stays in effect.
        if (width <= 0 || height <= 0)
            return;
        var wChanged = _streamVideoWidth != width;
        var hChanged = _streamVideoHeight != height;
        if (!wChanged && !hChanged)
            return;
        // Both fields are written before any event fires, so a handler reading StreamAspectRatio
        // already sees the new width and height together.
        _streamVideoWidth = width;
        _streamVideoHeight = height;
        if (wChanged)
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StreamVideoWidth)));
        if (hChanged)
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StreamVideoHeight)));
        // StreamAspectRatio has no backing field, so it is notified whenever either dimension
        // changed.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StreamAspectRatio)));
    }

    public double CanvasLeft
    {
        get => _canvasLeft;
        set
        {
            // Changes smaller than 0.1 are dropped. Assigning 10.05 when 10.0 is stored keeps 10.0
            // and raises nothing, so the stored value can differ from the last assignment by up to
            // 0.1. The same rule applies to every double property below.
            if (Math.Abs(_canvasLeft - value) < 0.1)
                return;
            _canvasLeft = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanvasLeft)));
        }
    }

    public double CanvasTop
    {
        get => _canvasTop;
        set
        {
            if (Math.Abs(_canvasTop - value) < 0.1)
                return;
            _canvasTop = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CanvasTop)));
        }
    }

    /// <summary>
    /// The preview defaults to 320x180, a 16:9 size that matches the aspect-ratio fallback.
    /// </summary>
    private double _previewWidth = 320;
    public double PreviewWidth
    {
        get => _previewWidth;
        set
        {
            if (Math.Abs(_previewWidth - value) < 0.1)
                return;
            _previewWidth = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviewWidth)));
        }
    }

    private double _previewHeight = 180;
    public double PreviewHeight
    {
        get => _previewHeight;
        set
        {
            if (Math.Abs(_previewHeight - value) < 0.1)
                return;
            _previewHeight = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PreviewHeight)));
        }
    }

    public double Left
    {
        get => _left;
        set
        {
            if (Math.Abs(_left - value) < 0.1)
                return;
            _left = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Left)));
        }
    }

    public double Top
    {
        get => _top;
        set
        {
            if (Math.Abs(_top - value) < 0.1)
                return;
            _top = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Top)));
        }
    }

    public double Width
    {
        get => _width;
        set
        {
            if (Math.Abs(_width - value) < 0.1)
                return;
            _width = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Width)));
        }
    }

    public double Height
    {
        get => _height;
        set
        {
            if (Math.Abs(_height - value) < 0.1)
                return;
            _height = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Height)));
        }
    }

    private string _positionText = string.Empty;
    public string PositionText
    {
        get => _positionText;
        set
        {
            value ??= string.Empty;
            if (_positionText == value)
                return;
            _positionText = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PositionText)));
        }
    }

    public bool PipLayoutInitialized
    {
        get => _pipLayoutInitialized;
        set
        {
            if (_pipLayoutInitialized == value)
                return;
            _pipLayoutInitialized = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(PipLayoutInitialized)));
        }
    }

    public string DelayTime
    {
        get => _delayTime;
        set
        {
            value ??= string.Empty;
            // The pattern allows an optional leading minus, digits, at most one dot and more
            // digits. It also matches "", "-", "." and "-.". Input such as "1a" or "1.2.3" is
            // silently rejected: the old value stays and no event is raised.
            if (!System.Text.RegularExpressions.Regex.IsMatch(value, @"^-?\d*\.?\d*$"))
                return;
            // The equality check comes after validation, so rejected input never reaches the
            // comparison or the event.
            if (_delayTime == value)
                return;
            _delayTime = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DelayTime)));
        }
    }

    public bool Audio
    {
        get => _audio;
        set
        {
            if (_audio == value)
                return;
            _audio = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Audio)));
        }
    }

    public bool Enabled
    {
        get => _enabled;
        set
        {
            if (_enabled == value)
                return;
            _enabled = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Enabled)));
        }
    }

    /// <summary>
    /// Handlers run synchronously on whichever thread calls a setter or SetStreamVideoFormat.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
}
