/*
 * Describes one stream of a device by URL, optional custom name, pixel size and frame-rate limit,
 * raising change notifications when URL or Name change. Name falls back to ToString, which returns
 * URL or, when URL is null, the type name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class DeviceStream : IDeviceStream
{
    public event PropertyChangedEventHandler PropertyChanged;

    public void OnPropertyChanged(PropertyChangedEventArgs e)
    {
        PropertyChanged?.Invoke(this, e);
    }

    public void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    [JsonIgnore] public string? RawData { get; set; }

    /// <summary>
    /// Starts empty rather than null, so an unnamed new stream shows an empty Name until URL is
    /// set.
    /// </summary>
    [JsonIgnore] private string? _url = string.Empty;

    public string? URL
    {
        get => _url;
        set
        {
            // Assigning an equal value raises no notification.
            if (_url != value)
            {
                _url = value;
                OnPropertyChanged();
            }
        }
    }

    public string? CustomName { get; set; }

    [JsonIgnore]
    public string Name
    {
        get => CustomName ?? ToString()!;
        set
        {
            CustomName = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(CustomName));
        }
    }

    public Pixel? Width { get; set; }
    public Pixel? Height { get; set; }
    public FrameRate? FrameRateLimit { get; set; }

    public override string? ToString()
    {
        return URL ?? base.ToString();
    }
}
