/*
 * Data contracts for managing storages. A handler descriptor lists a handler's id, its
 * capabilities and the input fields a client renders for it. A mutate request carries optional
 * storage changes plus a free-form settings map.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace LordeVo.Shared.Player;

public enum StorageFieldInputType
{
    Text,
    Password,
    Url,
    Number,
    Checkbox,
    TextArea
}

public sealed record StorageHandlerFieldDto(
    string Key,
    string Label,
    StorageFieldInputType InputType,
    bool IsRequired,
    bool IsSecret,
    string? Description = null,
    string? Placeholder = null);

public sealed record StorageHandlerDescriptorDto(
    string Id,
    string DisplayName,
    string Description,
    bool SupportsPathInfo,
    bool RequiresExternalAuthentication,
    IReadOnlyList<StorageHandlerFieldDto> Fields);

public sealed class StorageMutateRequest
{
    public string? StorageName { get; set; }

    public string? DeviceName { get; set; }

    public bool? IsEnabled { get; set; }

    public string? HandlerTypeId { get; set; }

    /// <summary>
    /// Keys match case-insensitively, so "ApiKey" and "apikey" refer to one entry. The map
    /// serializes under the JSON name "settings" and starts empty rather than null.
    /// </summary>
    [JsonPropertyName("settings")]
    public Dictionary<string, string?> Settings { get; set; } = new(StringComparer.OrdinalIgnoreCase);
}
