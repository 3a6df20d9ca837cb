using System.Collections.Concurrent;
using EvvaZa.Core;
using EvvaZa;
using LordeVo.Shared.Player;

namespace LordeVo.Server;

/// <summary>
/// Cloud storage sign-in (Dropbox, Google Drive, OneDrive) through the handlers' own
/// AuthenticateAsync: the sign-in page they ask the platform to open is handed to the browser, and
/// their redirect comes back to the handler's listener on localhost:12345. On success the handler
/// becomes a new storage.
/// </summary>
public static class StorageOAuthEndpoints
{
    private sealed class Flow
    {
        public required string Provider { get; init; }
        public string? AuthorizationUrl { get; set; }
        public StorageOAuthStatusDto Status { get; set; } = new(false, false, null, null, null);
    }

    private static readonly ConcurrentDictionary<string, Flow> Flows = new();
    private static readonly AsyncLocal<Flow?> CurrentFlow = new();

    /// <summary>
    /// The platform helper of the player: as the core's, except that a website the core opens
    /// during a sign-in is shown in the user's browser instead of on the server.
    /// </summary>
    public sealed class BrowserPlatformHelper(IPlatformHelper inner) : IPlatformHelper
    {
        public void Initialize() => inner.Initialize();
        public bool ExecuteFFmpegCommand(string arguments, out string standardOutput, out string standardError, CancellationToken cancellationToken = default) =>
            inner.ExecuteFFmpegCommand(arguments, out standardOutput, out standardError, cancellationToken);
        public IProcessHolder? ExecuteFFmpegCommandAsync(string arguments) => inner.ExecuteFFmpegCommandAsync(arguments);
        public IProcessHolder? ExecuteGo2rtcCommandAsync(string arguments) => inner.ExecuteGo2rtcCommandAsync(arguments);
        public bool Create7ZipFileWithoutCompressionWithPassword(string inputFilePath, string outputFilePath, SecretString password) =>
            inner.Create7ZipFileWithoutCompressionWithPassword(inputFilePath, outputFilePath, password);
        public bool Extract7ZipFileWithPassword(string inputFilePath, string outputDirectoryPath, SecretString password) =>
            inner.Extract7ZipFileWithPassword(inputFilePath, outputDirectoryPath, password);
        public bool TryGetMACAddressFromIPAddress(EvvaZa.Core.IPAddress ipAddress, out MACAddress? macAddress) => inner.TryGetMACAddressFromIPAddress(ipAddress, out macAddress);
        public bool IsOpenCVAvailable() => inner.IsOpenCVAvailable();
        public void Dispose() => inner.Dispose();

        public bool TryOpenWebsite(string url)
        {
            if (CurrentFlow.Value is not { } flow)
            {
                return inner.TryOpenWebsite(url);
            }

            flow.AuthorizationUrl = url;
            return true;
        }
    }

    public static void Map(RouteGroupBuilder api)
    {
        var oauth = api.MapGroup("storages/oauth").AddEndpointFilter(StorageEndpoints.RefuseChangesWhileUnreadable);
        oauth.MapPost("{provider}/start", async (string provider) =>
        {
            var handler = StorageEndpoints.CreateHandler(provider);
            if (handler?.GetType().GetMethod("AuthenticateAsync", Type.EmptyTypes) is not { } authenticate)
            {
                return Results.NotFound($"No sign-in for '{provider}'.");
            }

            var state = Guid.NewGuid().ToString("N");
            var flow = Flows[state] = new Flow { Provider = provider };
            _ = Task.Run(async () =>
            {
                CurrentFlow.Value = flow;
                flow.Status = await FinishAsync(handler, (Task<FailableReturn<bool>>)authenticate.Invoke(handler, null)!);
            });

            // The handler names its sign-in page before it waits for the redirect.
            for (var attempt = 0; attempt < 50 && flow.AuthorizationUrl is null && !flow.Status.Completed; attempt++)
            {
                await Task.Delay(100);
            }

            return Results.Ok(new StorageOAuthStartResponseDto(provider, StorageOAuthFlowMode.Redirect, flow.AuthorizationUrl ?? string.Empty, state,
                Message: flow.Status.Message));
        });

        oauth.MapGet("status/{state}", (string state) =>
            Flows.TryGetValue(state, out var flow) ? Results.Ok(flow.Status) : Results.NotFound());

        // A code copied by hand goes to the handler's redirect listener, as the provider's redirect would.
        oauth.MapPost("{provider}/complete", async (string provider, StorageOAuthManualCompleteRequestDto request) =>
        {
            if (!Flows.TryGetValue(request.State, out var flow) || flow.Provider != provider || flow.AuthorizationUrl is null)
            {
                return Results.Text("No sign-in is waiting for this code.", statusCode: StatusCodes.Status404NotFound);
            }

            var handlerState = System.Web.HttpUtility.ParseQueryString(new Uri(flow.AuthorizationUrl).Query)["state"];
            using var client = new HttpClient();
            try
            {
                await client.GetAsync($"http://localhost:12345/?code={Uri.EscapeDataString(request.Code)}&state={Uri.EscapeDataString(handlerState ?? string.Empty)}");
            }
            catch (HttpRequestException exception)
            {
                return Results.Text($"The sign-in is no longer waiting: {exception.Message}", statusCode: StatusCodes.Status400BadRequest);
            }

            for (var attempt = 0; attempt < 100 && !flow.Status.Completed; attempt++)
            {
                await Task.Delay(100);
            }

            return Results.Ok(flow.Status);
        });
    }

    private static async Task<StorageOAuthStatusDto> FinishAsync(IStorageHandler handler, Task<FailableReturn<bool>> authentication)
    {
        try
        {
            var result = await authentication;
            if (!result.Data || !result.HasNoExceptions)
            {
                return new StorageOAuthStatusDto(true, false, result.Exceptions.FirstOrDefault()?.Message ?? "The sign-in failed.", null, null);
            }

            var storage = new TargetStorage(handler) { IsEnabled = true };
            storage.Name = StorageEndpoints.DisplayName(handler);
            PlayerStorages.ConfigurationFor(null).TargetStorages.Add(storage);
            PlayerCore.Save();
            return new StorageOAuthStatusDto(true, true, null, storage.Identifier, storage.Name);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return new StorageOAuthStatusDto(true, false, exception.Message, null, null);
        }
    }
}
