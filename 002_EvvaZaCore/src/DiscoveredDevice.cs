/*
 * Describes a device found on the network by IP address, port and optional ONVIF address,
 * manufacturer, model and MAC. Two instances are equal when IP address and port match, whatever
 * their other fields, and the hash combines the same two values.
 */
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class DiscoveredDevice : IDiscoveredDevice
{
    public DiscoveredDeviceType DiscoveredDeviceType { get; set; }

    [JsonIgnore]
    public string? RawData { get; set; }

    public string? OnvifServiceAddress { get; set; }

    public required IPAddress IPAddress { get; set; }

    public required Port Port { get; set; }

    public string? Manufacturer { get; set; }

    public string? Model { get; set; }

    public MACAddress? MACAddress { get; set; }

    public override bool Equals(object? obj)
    {
        if (obj is not DiscoveredDevice discoveredDevice)
        {
            return false;
        }

        if (this.IPAddress == discoveredDevice.IPAddress && this.Port == discoveredDevice.Port)
        {
            return true;
        }

        return false;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(IPAddress, Port);
    }

    public override string ToString()
    {
        // Only set parts appear: with just a model the label is "🎥 Model - 🛜 IP:Port", and a MAC
        // adds " - 🆔 MAC" at the end.
        var result = "";
        if (Manufacturer != null)
        {
            result += $"🏭 {Manufacturer} - ";
        }

        if (Model != null)
        {
            result += $"🎥 {Model} - ";
        }

        result += $"🛜 {IPAddress}:{Port}";

        if (MACAddress != null)
        {
            result += $" - 🆔 {MACAddress}";
        }

        return result;
    }
}
