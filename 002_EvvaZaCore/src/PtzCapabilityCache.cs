using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core;

/// <summary>
/// In-memory cache for PTZ capability information.
/// Stores PTZ supported status in memory only (no persistent storage).
/// </summary>
public class PtzCapabilityCache
{
    /// <summary>
    /// Lazy&lt;T&gt; defaults to thread-safe initialization, so concurrent first calls to Instance
    /// still build exactly one cache.
    /// </summary>
    private static readonly Lazy<PtzCapabilityCache> _instance = new(() => new PtzCapabilityCache());
    public static PtzCapabilityCache Instance => _instance.Value;

    /// <summary>
    /// Private so that Instance is the only way to obtain the cache.
    /// </summary>
    private PtzCapabilityCache()
    {
    }

    /// <summary>
    /// Gets cached PTZ capability information.
    /// </summary>
    /// <param name="device">Device to get capability for</param>
    /// <returns>Cached PTZ capability information or null if not found</returns>
    public PtzCapabilityInfo? GetCachedCapability(IDevice device)
    {
        // A null device has no entry, so it reads as "not cached" instead of throwing.
        if (device == null)
        {
            return null;
        }

        // The capability lives on the device's own PtzSettings, so a device that never had
        // settings also reads as null.
        return device.PtzSettings?.Capability;
    }

    /// <summary>
    /// Caches PTZ capability information.
    /// </summary>
    /// <param name="device">Device to cache capability for</param>
    /// <param name="capability">PTZ capability information</param>
    public void CacheCapability(IDevice device, PtzCapabilityInfo capability)
    {
        // Null devices are ignored silently; the capability passed in is then left untouched,
        // including its LastChecked.
        if (device == null)
        {
            return;
        }

        // Set cache timestamp
        capability.LastChecked = DateTime.UtcNow;

        // Ensure PtzSettings is initialized
        if (device.PtzSettings == null)
        {
            // Created on demand so that caching works for devices that were never given PTZ
            // settings.
            device.PtzSettings = new PtzDeviceSettings();
        }

        // Store in device configuration (memory only, no persistence)
        device.PtzSettings.Capability = capability;

        // Logged after the store, so the line reflects values that are actually cached.
        Logging.Info($"[PTZ Cache] Cached PTZ capability for {device.CustomName}: PTZ={capability.SupportsPtz}, Zoom={capability.SupportsZoom}, Focus={capability.SupportsFocus}");
    }

    /// <summary>
    /// Checks if cached PTZ capability is still valid.
    /// With in-memory caching, this always returns true since cache persists for the application session.
    /// </summary>
    /// <param name="capability">Capability to check</param>
    /// <param name="maxAge">Maximum age for cached data (ignored for in-memory cache)</param>
    /// <returns>Always true for in-memory cache</returns>
    public bool IsCacheValid(PtzCapabilityInfo capability, TimeSpan? maxAge = null)
    {
        // In-memory cache is always valid for the application session
        return true;
    }

    /// <summary>
    /// Removes cached PTZ capability for a specific device.
    /// </summary>
    /// <param name="device">Device to remove from cache</param>
    public void RemoveFromCache(IDevice device)
    {
        // Removing for a null device is a no-op, matching CacheCapability.
        if (device == null)
        {
            return;
        }

        // Clear the PTZ capability from device configuration
        if (device.PtzSettings != null)
        {
            // Only the capability is cleared; other PtzSettings values such as manual overrides
            // and test results stay in place.
            device.PtzSettings.Capability = null;
        }

        // Logged even when nothing was cached for this device.
        Logging.Info($"[PTZ Cache] Cleared PTZ capability for {device.CustomName}");
    }

    /// <summary>
    /// Clears all cached PTZ capabilities for all devices.
    /// </summary>
    public void ClearCache()
    {
        // Devices are read from the shared runtime configuration, which must already be on the
        // shelf or this call fails.
        var runtime = GlobalShelf.GetFromShelf<IAppRuntime>();
        var clearedCount = 0;

        // Iterate through all devices and clear their PTZ capabilities
        foreach (var device in runtime.Configuration.GetAllDevicesRecursively())
        {
            if (device.PtzSettings?.Capability != null)
            {
                device.PtzSettings.Capability = null;
                // Counts only devices that actually had a capability, so the logged total can be
                // lower than the device count.
                clearedCount++;
            }
        }

        Logging.Info($"[PTZ Cache] Cleared PTZ capability for {clearedCount} devices");
    }

    /// <summary>
    /// Gets all PTZ-capable device cache keys.
    /// </summary>
    /// <returns>Collection of cache keys for PTZ-capable devices</returns>
    public IEnumerable<string> GetPtzCapableDeviceKeys()
    {
        // Keys are built fresh on each enumeration, because the query is deferred until the caller
        // iterates.
        var runtime = GlobalShelf.GetFromShelf<IAppRuntime>();
        return runtime.Configuration.GetAllDevicesRecursively()
            .Where(d => d.PtzSettings?.Capability?.SupportsPtz == true && IsCacheValid(d.PtzSettings.Capability))
            .Select(GenerateCacheKey);
    }

    /// <summary>
    /// Gets cache statistics.
    /// </summary>
    /// <returns>Cache statistics</returns>
    public PtzCacheStatistics GetCacheStatistics()
    {
        var runtime = GlobalShelf.GetFromShelf<IAppRuntime>();
        // Cast is needed after the null filter so the list is typed as non-null capability info.
        var cachedDevices = runtime.Configuration.GetAllDevicesRecursively()
            .Select(d => d.PtzSettings?.Capability)
            .Where(c => c != null)
            .Cast<PtzCapabilityInfo>()
            .ToList();

        // Because IsCacheValid always returns true, ValidCacheEntries equals TotalCachedDevices
        // and ExpiredCacheEntries is always zero.
        return new PtzCacheStatistics
        {
            TotalCachedDevices = cachedDevices.Count,
            PtzCapableDevices = cachedDevices.Count(c => c.SupportsPtz),
            ZoomCapableDevices = cachedDevices.Count(c => c.SupportsZoom),
            FocusCapableDevices = cachedDevices.Count(c => c.SupportsFocus),
            ValidCacheEntries = cachedDevices.Count(c => IsCacheValid(c)),
            ExpiredCacheEntries = cachedDevices.Count(c => !IsCacheValid(c)),
            OldestCacheEntry = cachedDevices.Any() ? cachedDevices.Min(c => c.LastChecked) : null,
            NewestCacheEntry = cachedDevices.Any() ? cachedDevices.Max(c => c.LastChecked) : null
        };
    }

    /// <summary>
    /// Generates a cache key for a device using IP address and identifier.
    /// </summary>
    /// <param name="device">Device to generate key for</param>
    /// <returns>Cache key</returns>
    private string GenerateCacheKey(IDevice device)
    {
        var ipAddress = device.DiscoveredDevice?.IPAddress?.ToString();
        if (!string.IsNullOrWhiteSpace(ipAddress))
        {
            return $"{ipAddress}_{device.Identifier}";
        }
        return device.Identifier.ToString();
    }
}
