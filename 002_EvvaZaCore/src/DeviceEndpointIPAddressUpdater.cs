/*
 * Rewrites a device's ONVIF service address and every stream URL with a non-blank URL by replacing
 * the old IP's text with the new IP's text, doing nothing when the device, its discovered-device
 * data or either address is null, or the addresses are equal.
 */
using System;
using System.Net.Sockets;
using System.Net;

namespace EvvaZa.Core;

internal static class DeviceEndpointIPAddressUpdater
{
    internal static void UpdateDeviceEndpointsForIpChange(IDevice device, IPAddress oldIPAddress, IPAddress newIPAddress)
    {
        if (device?.DiscoveredDevice == null || oldIPAddress == null || newIPAddress == null)
        {
            return;
        }

        // Equal addresses would leave the text unchanged, so the rewriting is skipped.
        if (oldIPAddress.Equals(newIPAddress))
        {
            return;
        }

        var oldIp = oldIPAddress.ToString();
        var newIp = newIPAddress.ToString();

        if (!string.IsNullOrWhiteSpace(device.DiscoveredDevice.OnvifServiceAddress))
        {
            device.DiscoveredDevice.OnvifServiceAddress = ReplaceIPAddressInText(
                device.DiscoveredDevice.OnvifServiceAddress,
                oldIp,
                newIp);
        }

        foreach (var stream in device.DeviceStreams)
        {
            if (!string.IsNullOrWhiteSpace(stream.URL))
            {
                stream.URL = ReplaceIPAddressInText(stream.URL, oldIp, newIp);
            }
        }
    }

    internal static string ReplaceIPAddressInText(string text, string oldIPAddress, string newIPAddress)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return text;
        }

        if (string.IsNullOrWhiteSpace(oldIPAddress) || string.IsNullOrWhiteSpace(newIPAddress))
        {
            return text;
        }

        return text.Replace(oldIPAddress, newIPAddress, StringComparison.OrdinalIgnoreCase);
    }
}
