using System.Globalization;
using System.Reflection;
using EvvaZa.Core;
using LordeVo.Shared.Player;

namespace LordeVo.Server;

/// <summary>
/// Storages list, handlers, create/edit/delete/move and refresh. A storage is a TargetStorage of
/// a device's recording configuration; its handler's settable properties are its settings.
/// </summary>
public static class StorageEndpoints
{
    private const string HandlerPrefix = "StorageHandler";

    public static void Map(RouteGroupBuilder api)
    {
        var storages = api.MapGroup("storages").AddEndpointFilter(RefuseChangesWhileUnreadable);
        storages.MapGet("", () =>
        {
            var all = PlayerStorages.All();
            var files = PlayerRecordings.Files();
            return all.Select((entry, index) =>
            {
                var storageFiles = files.Where(file => file.SourceTargetStorages.Any(source => source.Identifier == entry.Storage.Identifier)).ToList();
                var usedBytes = storageFiles.Sum(file => file.Size.Value);
                var handler = entry.Storage.StorageHandler;
                return new StorageSummaryDto(entry.Storage.Identifier, entry.Storage.Name, entry.Storage.IsEnabled,
                    entry.Device.Name, entry.Device.Identifier, entry.Configuration.Name, entry.Configuration.Identifier,
                    HandlerId(handler), DisplayName(handler), handler is StorageHandlerFilesystemPath,
                    storageFiles.Count, usedBytes, BinarySizeFormatter.FormatBytes(usedBytes, "0.##"),
                    index > 0, index < all.Count - 1);
            }).ToList();
        });

        storages.MapGet("handlers", () => HandlerTypes().Select(type =>
        {
            var handler = (IStorageHandler)Activator.CreateInstance(type)!;
            return new StorageHandlerDescriptorDto(HandlerId(handler), DisplayName(handler), DisplayName(handler),
                handler is StorageHandlerFilesystemPath, handler is StorageHandlerOneDrive or StorageHandlerGoogleDrive or StorageHandlerDropbox,
                SettingProperties(type).Select(property => new StorageHandlerFieldDto(property.Name, property.Name, InputType(property),
                    false, property.PropertyType == typeof(SecretString),
                    // the fresh handler's value: a switch starts from it and a text field shows it
                    Placeholder: property.PropertyType == typeof(SecretString) ? null : property.GetValue(handler)?.ToString())).ToList());
        }).ToList());

        storages.MapGet("{id:guid}", (Guid id) => PlayerStorages.Find(id) is { } entry ? Results.Ok(Detail(entry)) : Results.NotFound());

        storages.MapPost("", (StorageMutateRequest request) =>
        {
            if (CreateHandler(request, out var error) is not { } handler)
            {
                return Results.Text(error, statusCode: StatusCodes.Status400BadRequest);
            }

            var storage = new TargetStorage(handler) { CustomName = request.StorageName, IsEnabled = request.IsEnabled ?? true };
            PlayerStorages.ConfigurationFor(request.DeviceName).TargetStorages.Add(storage);
            PlayerCore.Save();
            return Results.Ok(Detail(PlayerStorages.Find(storage.Identifier)!.Value));
        });

        storages.MapPut("{id:guid}", (Guid id, StorageMutateRequest request) =>
        {
            if (PlayerStorages.Find(id) is not { } entry)
            {
                return Results.NotFound();
            }

            if (CreateHandler(request, out var error) is not { } handler)
            {
                return Results.Text(error, statusCode: StatusCodes.Status400BadRequest);
            }

            var storage = (TargetStorage)entry.Storage;
            storage.StorageHandler = handler;
            storage.Name = request.StorageName;
            storage.IsEnabled = request.IsEnabled ?? storage.IsEnabled;
            if (request.DeviceName is not null && request.DeviceName != entry.Device.Name)
            {
                entry.Configuration.TargetStorages.Remove(storage);
                PlayerStorages.ConfigurationFor(request.DeviceName).TargetStorages.Add(storage);
            }

            PlayerCore.Save();
            return Results.Ok(Detail(PlayerStorages.Find(id)!.Value));
        });

        storages.MapDelete("{id:guid}", (Guid id) =>
        {
            if (PlayerStorages.Find(id) is not { } entry)
            {
                return Results.NotFound();
            }

            entry.Configuration.TargetStorages.Remove(entry.Storage);
            PlayerCore.Save();
            return Results.NoContent();
        });

        storages.MapPost("{id:guid}/move-up", (Guid id) =>
            new PlayerActionResultDto(PlayerStorageOrderHelper.TryMoveUp(id, PlayerStorages.All().Select(entry => entry.Storage.Identifier))));
        storages.MapPost("{id:guid}/move-down", (Guid id) =>
            new PlayerActionResultDto(PlayerStorageOrderHelper.TryMoveDown(id, PlayerStorages.All().Select(entry => entry.Storage.Identifier))));

        storages.MapPost("{id:guid}/refresh", async (Guid id, bool? force) =>
            PlayerStorages.Find(id) is { } entry ? Results.Ok(await PlayerRefresh.RefreshAsync(entry.Storage, force ?? true)) : Results.NotFound());
    }

    /// <summary>
    /// Adds the storages of another configuration file (plain or encrypted) that this one lacks,
    /// under their own devices and recording configurations.
    /// </summary>
    public static void MapImport(RouteGroupBuilder api) => api.MapGroup("import").AddEndpointFilter(RefuseChangesWhileUnreadable).MapPost("config", (ConfigImportRequestDto request) =>
    {
        Configuration imported;
        try
        {
            imported = ConfigurationFileSerializer.Deserialize(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(request.Base64Payload)), request.Password);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return Results.Text(exception is System.Security.Cryptography.CryptographicException ? "Wrong password." : exception.Message, statusCode: StatusCodes.Status400BadRequest);
        }

        var configuration = PlayerCore.Runtime.Configuration;
        var known = PlayerStorages.All().Select(entry => entry.Storage.Identifier).ToHashSet();
        int added = 0, skipped = 0;
        foreach (var (device, recordingConfiguration) in imported.GetAllDevicesAndRecordingConfigurationsPairsRecursively().ToList())
        {
            var newStorages = recordingConfiguration.TargetStorages.Where(storage => !known.Contains(storage.Identifier)).ToList();
            skipped += recordingConfiguration.TargetStorages.Count - newStorages.Count;
            if (newStorages.Count == 0)
            {
                continue;
            }

            var targetDevice = configuration.GetAllDevicesRecursively().FirstOrDefault(candidate => candidate.Identifier == device.Identifier);
            if (targetDevice is null)
            {
                targetDevice = device;
                device.RecordingConfigurations.Clear();
                configuration.NodeHierarchy.Add(device);
            }

            var target = targetDevice.RecordingConfigurations.FirstOrDefault(candidate => candidate.Identifier == recordingConfiguration.Identifier);
            if (target is null)
            {
                target = recordingConfiguration;
                target.TargetStorages.Clear();
                targetDevice.RecordingConfigurations.Add(target);
            }

            newStorages.ForEach(target.TargetStorages.Add);
            added += newStorages.Count;
        }

        if (added > 0)
        {
            PlayerCore.Save();
        }

        return Results.Ok(new ConfigImportResultDto(added, skipped, []));
    });

    /// <summary>
    /// While the configuration is locked or invalid, what is in memory is not the file's content,
    /// so a change would overwrite the file with it.
    /// </summary>
    internal static async ValueTask<object?> RefuseChangesWhileUnreadable(EndpointFilterInvocationContext context, EndpointFilterDelegate next) =>
        !HttpMethods.IsGet(context.HttpContext.Request.Method) && (PlayerCore.IsLocked || PlayerCore.IsInvalid)
            ? Results.Text(PlayerCore.IsLocked ? "The configuration is locked: unlock it with its password first." : "The configuration file is invalid: restore a backup first.", statusCode: StatusCodes.Status409Conflict)
            : await next(context);

    private static StorageDetailDto Detail(PlayerStorages.Entry entry)
    {
        var handler = entry.Storage.StorageHandler;
        var settings = handler is null
            ? new Dictionary<string, string>()
            : SettingProperties(handler.GetType()).ToDictionary(property => property.Name,
                property => Convert.ToString(property.GetValue(handler) is SecretString secret ? secret.Value : property.GetValue(handler), CultureInfo.InvariantCulture) ?? string.Empty);
        return new StorageDetailDto(entry.Storage.Identifier, entry.Storage.Name, entry.Storage.IsEnabled, entry.Device.Name, entry.Device.Identifier,
            entry.Configuration.Name, entry.Configuration.Identifier, HandlerId(handler), DisplayName(handler),
            handler is StorageHandlerFilesystemPath, settings);
    }

    /// <summary>
    /// The storage handlers of the core, known by their class name without "StorageHandler".
    /// </summary>
    private static IEnumerable<Type> HandlerTypes() => typeof(IStorageHandler).Assembly.GetTypes()
        .Where(type => type.IsPublic && !type.IsAbstract && typeof(IStorageHandler).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
        .OrderBy(type => type.Name);

    private static string HandlerId(IStorageHandler? handler) =>
        handler is null ? string.Empty : handler.GetType().Name.Replace(HandlerPrefix, string.Empty).ToLowerInvariant();

    /// <summary>
    /// Every handler names itself by a Name property, which IStorageHandler does not carry.
    /// </summary>
    internal static string DisplayName(IStorageHandler? handler) =>
        handler?.GetType().GetProperty("Name")?.GetValue(handler) as string ?? HandlerId(handler);

    private static IEnumerable<PropertyInfo> SettingProperties(Type handlerType) => handlerType
        .GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(property => property.CanRead && property.CanWrite && property.SetMethod!.IsPublic && property.GetCustomAttribute<Newtonsoft.Json.JsonIgnoreAttribute>() is null
            && (property.PropertyType == typeof(string) || property.PropertyType == typeof(SecretString) || property.PropertyType == typeof(int) || property.PropertyType == typeof(bool)));

    private static StorageFieldInputType InputType(PropertyInfo property) =>
        property.PropertyType == typeof(SecretString) ? StorageFieldInputType.Password
        : property.PropertyType == typeof(int) ? StorageFieldInputType.Number
        : property.PropertyType == typeof(bool) ? StorageFieldInputType.Checkbox
        : StorageFieldInputType.Text;

    internal static IStorageHandler? CreateHandler(string? handlerId) =>
        HandlerTypes().FirstOrDefault(candidate => candidate.Name.Equals(HandlerPrefix + handlerId, StringComparison.OrdinalIgnoreCase)) is { } type
            ? (IStorageHandler)Activator.CreateInstance(type)!
            : null;

    /// <summary>
    /// A new handler of the requested type with the request's settings; null with a message when
    /// the type is unknown or a value does not fit its setting.
    /// </summary>
    private static IStorageHandler? CreateHandler(StorageMutateRequest request, out string error)
    {
        error = string.Empty;
        if (string.IsNullOrWhiteSpace(request.StorageName))
        {
            error = "A storage name is required.";
            return null;
        }

        if (CreateHandler(request.HandlerTypeId) is not { } handler)
        {
            error = $"Unknown storage handler '{request.HandlerTypeId}'.";
            return null;
        }

        foreach (var property in SettingProperties(handler.GetType()))
        {
            if (!request.Settings.TryGetValue(property.Name, out var text) || text is null)
            {
                continue;
            }

            try
            {
                property.SetValue(handler, property.PropertyType == typeof(SecretString) ? new SecretString(text)
                    : property.PropertyType == typeof(string) ? text
                    : Convert.ChangeType(text, property.PropertyType, CultureInfo.InvariantCulture));
            }
            catch (Exception exception) when (exception is FormatException or TargetInvocationException)
            {
                error = $"'{text}' is not a valid {property.Name}.";
                return null;
            }
        }

        return handler;
    }
}
