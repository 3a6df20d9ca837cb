/*
 * Serves as the shared base for the player pages. It first checks sign-in state through the API
 * client, then loads storages, settings, backups and a paged, filtered recording list, which
 * derived pages can play, export and manage. A selected recording becomes a stream URL, and each
 * render pushes that URL to a JavaScript video module only when the URL or MIME type has changed;
 * the module calls back when playback ends. Storage edits, cloud connections, configuration
 * encryption and settings changes all go through the API and then refetch state. A timer loop
 * refreshes storages in the background and shares a one-slot semaphore with manual refreshes, and
 * any 401 response puts the page back into the login state.
 */
using System.Globalization;
using System.Net;
using LordeVo.Client.Components;
using LordeVo.Client.Properties;
using LordeVo.Client.Services;
using LordeVo.Shared.Auth;
using LordeVo.Shared.Player;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MudBlazor;

namespace LordeVo.Client.Pages;

/// <summary>
/// Abstract component base that holds all player state in protected fields. Derived pages supply
/// the markup and may override SupportsPlayback and GetStorageAutoRefreshPeriod. Disposal stops the
/// background refresh loop and releases the JavaScript video module.
/// </summary>
public abstract class PlayerBaseVM : ComponentBase, IAsyncDisposable
{
    /// <summary>
    /// One-slot gate shared by the manual refresh actions and the timer-driven refresh, so a server
    /// refresh and the reload after it never run twice at once. Manual callers wait for the gate;
    /// the timer only tries it.
    /// </summary>
    private readonly SemaphoreSlim _storageRefreshWorkGate = new(1, 1);
    /// <summary>
    /// DOM id passed to every call into the video module, so derived pages must render their video
    /// element with this id.
    /// </summary>
    protected const string VideoElementDomId = "evvaza-webplayer-video";

    /// <summary>
    /// Provider keys sent to StartStorageOAuthAsync and CompleteStorageOAuthManualAsync; the
    /// display names below appear only in toast and dialog text.
    /// </summary>
    protected const string DropboxProvider = "dropbox";
    protected const string GoogleDriveProvider = "googledrive";
    protected const string OneDriveProvider = "onedrive";

    protected const string DropboxDisplayName = "Dropbox";
    protected const string GoogleDriveDisplayName = "Google Drive";
    protected const string OneDriveDisplayName = "OneDrive";

    protected const string DocumentationUrl = "https://docs.example";

    /// <summary>
    /// Both are created lazily by EnsureVideoModuleAsync and kept for the component's lifetime. The
    /// .NET reference is handed to the script so it can call HandlePlaybackEndedAsync.
    /// </summary>
    protected IJSObjectReference? _videoModule;
    protected DotNetObjectReference<PlayerBaseVM>? _dotNetReference;
    /// <summary>
    /// Non-null exactly while a background refresh loop is running; StopStorageAutoRefreshLoop
    /// cancels it and sets it back to null.
    /// </summary>
    private CancellationTokenSource? _storageAutoRefreshCts;
    /// <summary>
    /// Interval the running loop was started with, or null when no loop runs. ApplySettings
    /// compares it with the newly applied interval to decide whether to restart the loop.
    /// </summary>
    private int? _configuredStorageAutoRefreshIntervalMinutes;
    /// <summary>
    /// Stream URL and MIME type last sent to syncVideoPlayer. OnAfterRenderAsync skips the call
    /// while both still match, and ClearActiveStream resets them to force the next sync.
    /// </summary>
    protected string? _lastStreamUrl;
    protected string? _lastStreamMime;
    protected bool _authStateResolved;
    protected bool _isAuthenticated;
    protected bool _isLoggingIn;
    /// <summary>
    /// Password mode is assumed until the auth status call reports otherwise, and it also stays in
    /// place when that call returns null.
    /// </summary>
    protected WebPlayerAuthenticationMode _authenticationMode = WebPlayerAuthenticationMode.Password;
    protected string _authenticationDisplayName = string.Empty;
    protected string? _loginPassword;
    protected string? _loginError;

    protected PlayerSummaryDto? _summary;
    protected PagedResult<RecordingFileDto>? _recordings;
    protected RecordingFileDto? _selectedRecording;
    /// <summary>
    /// Filled from CreateStreamAccessAsync. Empty means no stream is loaded, and that empty value
    /// is still synced to the player.
    /// </summary>
    protected string _activeStreamUrl = string.Empty;
    protected IReadOnlyList<StorageSummaryDto> _storages = [];
    protected IReadOnlyList<StorageHandlerDescriptorDto> _storageHandlers = [];
    /// <summary>
    /// Handler descriptors keyed by Id, ignoring case; CanEditStorage uses it to decide whether a
    /// storage's handler type is known.
    /// </summary>
    protected readonly Dictionary<string, StorageHandlerDescriptorDto> _handlerLookup = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Starts true so the first render shows loading until OnInitializedAsync has resolved
    /// authentication.
    /// </summary>
    protected bool _isLoading = true;
    protected bool _isLoadingRecordings;
    protected bool _isRefreshing;
    protected bool _isMutatingStorage;
    protected bool _isImportingConfig;
    protected bool _isConnectingCloud;
    protected bool _isSavingSettings;
    protected bool _isConfigurationLocked;
    protected bool _isConfigurationInvalid;
    protected bool _isConfigurationEncrypted;
    protected bool _isUnlockingConfiguration;
    protected string? _error;
    protected Guid? _selectedStorageId;
    /// <summary>
    /// Defaults to today. ClearFiltersAsync also resets it to today rather than removing the date
    /// filter.
    /// </summary>
    protected DateTime? _selectedDate = DateTime.Today;
    protected RecordingMediaType? _selectedMediaType;
    protected string? _searchTerm;
    protected double _globalUiScale = 1.0d;
    protected bool _debugMode;
    protected bool _extendedLogging;
    protected double _maximumTempSizeGiB = 1.0d;
    protected bool _rememberPasswordInSession;
    /// <summary>
    /// Minutes between background storage refreshes; every writer floors it at 1.
    /// </summary>
    protected int _storageAutoRefreshIntervalMinutes = 60;
    protected string _tempDirectoryPath = string.Empty;
    protected double _tempUsageGiB;
    protected double _tempUsagePercent;
    protected string? _unlockPassword;
    protected string? _unlockError;
    protected IReadOnlyList<PlayerBackupInfoDto> _availableBackups = [];
    protected string? _selectedBackupFileName;
    protected bool _selectedBackupIsEncrypted;
    protected string? _backupPassword;
    protected string _supportInfoText = string.Empty;
    /// <summary>
    /// Days that have at least one recording under the current non-date filters.
    /// LoadRecordingsAsync refills it, and the calendar uses it to mark days.
    /// </summary>
    protected readonly HashSet<DateOnly> _recordingDateLookup = [];
    protected double _playbackRate = 1.0d;
    /// <summary>
    /// Fixed choices offered for playback speed; OnPlaybackRateChangedAsync passes the value it
    /// receives on as given.
    /// </summary>
    protected readonly static double[] PlaybackRates = [0.5d, 0.75d, 1.0d, 1.25d, 1.5d, 2.0d];
    /// <summary>
    /// Volume is held as 0 to 100 and divided by 100 before it reaches the script, which receives
    /// 0.0 to 1.0.
    /// </summary>
    protected double _volumePercent = 100.0d;
    protected bool _isMuted;
    protected bool _autoContinueEnabled;

    [Inject]
    protected PlayerApiClient Api { get; set; } = default!;

    [Inject]
    protected IJSRuntime JS { get; set; } = default!;

    [Inject]
    protected NavigationManager Navigation { get; set; } = default!;

    [Inject]
    protected IDialogService DialogService { get; set; } = default!;

    [Inject]
    protected ISnackbar Snackbar { get; set; } = default!;

    [Inject]
    protected IStringLocalizer<Resources> Loc { get; set; } = default!;

    [Inject]
    protected ILogger<PlayerBaseVM> Logger { get; set; } = default!;

    /// <summary>
    /// Optional shell context that is told about every change of authentication state; every call
    /// uses a null check, so its absence is tolerated.
    /// </summary>
    [CascadingParameter]
    public ShellControlsContext? ShellControls { get; set; }

    /// <summary>
    /// Only enabled storages are offered as recording filters. This matches the check in
    /// FetchSummaryAndStoragesCoreAsync that drops a disabled selection.
    /// </summary>
    protected IEnumerable<StorageSummaryDto> EnabledRecordingFilterStorages => _storages.Where(storage => storage.IsEnabled);
    protected virtual bool SupportsPlayback => false;
    /// <summary>
    /// Turns the scale factor into a CSS font-size percentage with invariant digits, e.g. 1.25
    /// gives "font-size:125%;" and 1.333 gives "font-size:133.3%;".
    /// </summary>
    protected string PlayerScaleStyle => $"font-size:{(_globalUiScale * 100.0d).ToString("0.#", CultureInfo.InvariantCulture)}%;";
    protected bool IsPasswordAuthenticationMode => _authenticationMode == WebPlayerAuthenticationMode.Password;
    protected bool IsOAuthAuthenticationMode => _authenticationMode == WebPlayerAuthenticationMode.OAuth;
    /// <summary>
    /// Password mode uses a fixed subtitle; OAuth mode inserts the provider display name resolved
    /// during the auth check.
    /// </summary>
    protected string AuthenticationSubtitle => IsPasswordAuthenticationMode
        ? S("Auth_LoginSubtitle")
        : SF("Auth_LoginSubtitle_OAuth_20260404", _authenticationDisplayName);
    protected string AuthenticationActionText => IsPasswordAuthenticationMode
        ? (_isLoggingIn ? S("Auth_LoginInProgress") : S("Auth_SubmitButton"))
        : SF("Auth_OAuthSignInButton_20260404", _authenticationDisplayName);
    /// <summary>
    /// Page numbers are 1-based, and with no result loaded yet the view counts as page 1.
    /// </summary>
    protected int CurrentPage => _recordings?.Page ?? 1;
    protected bool CanGoToPreviousPage => CurrentPage > 1;
    /// <summary>
    /// Relies on GetTotalPages: with zero recordings the total is 0, so next-page stays off.
    /// </summary>
    protected bool CanGoToNextPage => CurrentPage < GetTotalPages();
    /// <summary>
    /// Drops the time part so the API filter and the calendar lookup both work on whole days.
    /// </summary>
    protected DateOnly? SelectedDateOnly => _selectedDate.HasValue ? DateOnly.FromDateTime(_selectedDate.Value.Date) : null;
    protected string ActiveStreamUrl => _activeStreamUrl;
    /// <summary>
    /// Both export kinds are limited to video recordings, and both are false when nothing is
    /// selected.
    /// </summary>
    protected bool CanExportCurrentRecording => _selectedRecording?.MediaType == RecordingMediaType.Video;
    protected bool CanExportRange => _selectedRecording?.MediaType == RecordingMediaType.Video;

    /// <summary>
    /// Adds the download flag as a further query parameter when the URL already has a query. For
    /// example, "/s/1?t=a" becomes "/s/1?t=a&amp;download=true" and "/s/1" becomes
    /// "/s/1?download=true".
    /// </summary>
    protected static string AppendDownloadQuery(string streamUrl)
    {
        return streamUrl.Contains('?', StringComparison.Ordinal)
            ? $"{streamUrl}&download=true"
            : $"{streamUrl}?download=true";
    }

    /// <summary>
    /// Requests a fresh stream access for the selected recording and returns its URL with the
    /// download flag. Returns null when nothing is selected or no URL came back. It also replaces
    /// _activeStreamUrl, so the next render resyncs the player if the new URL differs.
    /// </summary>
    protected async Task<string?> GetDownloadUrlAsync()
    {
        if (_selectedRecording is null)
        {
            return null;
        }

        var access = await Api.CreateStreamAccessAsync(_selectedRecording.Id);
        _activeStreamUrl = access?.StreamUrl ?? string.Empty;
        return string.IsNullOrWhiteSpace(_activeStreamUrl) ? null : AppendDownloadQuery(_activeStreamUrl);
    }

    /// <summary>
    /// Downloads the whole selected video through the browser. Warnings cover no selection,
    /// non-video media and a missing stream URL; a 401 logs the page out, and any other failure is
    /// shown as its message.
    /// </summary>
    protected async Task ExportCurrentRecordingAsync()
    {
        if (_selectedRecording is null)
        {
            Snackbar.Add(S("Export_SelectRecording"), Severity.Warning);
            return;
        }

        if (!CanExportRange)
        {
            Snackbar.Add(S("Export_UnsupportedMedia"), Severity.Warning);
            return;
        }

        try
        {
            var downloadUrl = await GetDownloadUrlAsync();
            if (string.IsNullOrWhiteSpace(downloadUrl))
            {
                Snackbar.Add(S("Player_StreamUnavailable"), Severity.Warning);
                return;
            }

            await TriggerBrowserDownloadAsync(downloadUrl);
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    protected async Task ShowExportRangeDialogAsync()
    {
        if (_selectedRecording is null)
        {
            Snackbar.Add(S("Export_SelectRecording"), Severity.Warning);
            return;
        }

        if (!CanExportRange)
        {
            Snackbar.Add(S("Export_UnsupportedMedia"), Severity.Warning);
            return;
        }

        // Proposes the recording's own span as the default range: start at its local creation time
        // and end after its duration, e.g. a 90-second recording ends at start plus 90 s. An
        // unknown or zero duration falls back to one minute.
        var defaultStart = _selectedRecording.CreatedAtLocal;
        var defaultEnd = _selectedRecording.DurationSeconds is > 0
            ? defaultStart.AddSeconds(_selectedRecording.DurationSeconds.Value)
            : defaultStart.AddMinutes(1);

        // Keeps the proposed end strictly after the start whatever the duration arithmetic
        // produced, so the dialog never opens with an empty range.
        if (defaultEnd <= defaultStart)
        {
            defaultEnd = defaultStart.AddMinutes(1);
        }

        var parameters = new DialogParameters<RecordingExportRangeDialog>
        {
            { x => x.Start, defaultStart },
            { x => x.End, defaultEnd }
        };

        var dialog = await DialogService.ShowAsync<RecordingExportRangeDialog>(S("Export_Range_Title"), parameters, new DialogOptions
        {
            CloseButton = true,
            MaxWidth = MaxWidth.Small,
            FullWidth = true
        });

        // Closing, cancelling or returning anything other than a range selection ends the flow
        // without a message.
        var result = await dialog.Result;
        if (result is null || result.Canceled)
        {
            return;
        }

        if (result.Data is not RecordingExportRangeSelection selection)
        {
            return;
        }

        await ExportRangeAsync(selection);
    }

    /// <summary>
    /// Validates the chosen range, then lets the browser fetch the export endpoint directly. That
    /// endpoint is addressed by device and configuration ids rather than by the recording id.
    /// </summary>
    protected async Task ExportRangeAsync(RecordingExportRangeSelection selection)
    {
        if (_selectedRecording is null)
        {
            Snackbar.Add(S("Export_SelectRecording"), Severity.Warning);
            return;
        }

        // An end equal to or before the start is rejected here, before any URL is built.
        if (selection.End <= selection.Start)
        {
            Snackbar.Add(S("Export_Range_Invalid"), Severity.Warning);
            return;
        }

        try
        {
            var targetUrl = BuildExportRangeUrl(_selectedRecording.DeviceId, _selectedRecording.RecordingConfigurationId, selection.Start, selection.End);
            await TriggerBrowserDownloadAsync(targetUrl);
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, "Recording range export failed.");
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// Formats both bounds in round-trip ISO 8601 form with invariant culture and escapes them, so
    /// colons and any offset sign survive as query values. The relative path is resolved against
    /// the app's base URI, so the result is absolute and stays under any base path.
    /// </summary>
    protected string BuildExportRangeUrl(Guid deviceId, Guid configurationId, DateTime start, DateTime end)
    {
        var startParam = Uri.EscapeDataString(start.ToString("O", CultureInfo.InvariantCulture));
        var endParam = Uri.EscapeDataString(end.ToString("O", CultureInfo.InvariantCulture));
        var query = $"deviceId={deviceId}&configurationId={configurationId}&start={startParam}&end={endParam}";
        var relativePath = $"api/recordings/export-range?{query}";
        return new Uri(new Uri(Navigation.BaseUri), relativePath).ToString();
    }

    /// <summary>
    /// Blank URLs are ignored. Otherwise the download goes to the video module's startDownload
    /// function, loading the module first if needed.
    /// </summary>
    protected async Task TriggerBrowserDownloadAsync(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return;
        }

        var module = await EnsureVideoModuleAsync();
        await module.InvokeVoidAsync("startDownload", url);
    }

    /// <summary>
    /// Imports the script module on first use and creates the .NET callback reference once; later
    /// calls reuse both. The import can throw while JavaScript interop is unavailable, and
    /// OnAfterRenderAsync catches that.
    /// </summary>
    protected async Task<IJSObjectReference> EnsureVideoModuleAsync()
    {
        _videoModule ??= await JS.InvokeAsync<IJSObjectReference>("import", "./js/playerVideo.js");
        _dotNetReference ??= DotNetObjectReference.Create(this);
        return _videoModule;
    }

    /// <summary>
    /// The playback handlers store the new value first, so it is kept even before the module is
    /// loaded and later reaches the player through syncVideoPlayer.
    /// </summary>
    protected async Task OnPlaybackRateChangedAsync(double value)
    {
        _playbackRate = value;
        await ApplyPlaybackOptionsAsync();
    }

    /// <summary>
    /// Clamps to 0 to 100, e.g. 130 becomes 100 and is sent to the script as 1.0.
    /// </summary>
    protected async Task OnVolumeChangedAsync(double value)
    {
        _volumePercent = Math.Clamp(value, 0.0d, 100.0d);
        await ApplyPlaybackOptionsAsync();
    }

    protected async Task OnMutedChangedAsync(bool value)
    {
        _isMuted = value;
        await ApplyPlaybackOptionsAsync();
    }

    /// <summary>
    /// Only stores the flag; HandlePlaybackEndedAsync reads it when the script reports the end of
    /// playback.
    /// </summary>
    protected Task OnAutoContinueChangedAsync(bool value)
    {
        _autoContinueEnabled = value;

        return Task.CompletedTask;
    }

    /// <summary>
    /// Does nothing until the script module is loaded and a recording is selected; the signed delta
    /// is passed to the script unchanged.
    /// </summary>
    protected async Task SeekRelativeAsync(int secondsDelta)
    {
        if (_videoModule is null || _selectedRecording is null)
        {
            return;
        }

        await _videoModule.InvokeVoidAsync("seekVideoPlayer", VideoElementDomId, secondsDelta);
    }

    /// <summary>
    /// Sends rate, volume as a fraction and mute state together, so each single change reapplies
    /// all three.
    /// </summary>
    protected async Task ApplyPlaybackOptionsAsync()
    {
        if (_videoModule is null)
        {
            return;
        }

        await _videoModule.InvokeVoidAsync("setPlaybackOptions", VideoElementDomId, _playbackRate, _volumePercent / 100.0d, _isMuted);
    }

    /// <summary>
    /// Entry point the script calls through the .NET reference when the video ends. The work is
    /// routed through InvokeAsync so state changes and rendering run on the component's dispatcher.
    /// </summary>
    [JSInvokable]
    public async Task HandlePlaybackEndedAsync()
    {
        if (!_autoContinueEnabled)
        {
            return;
        }

        await InvokeAsync(TryAutoContinueToNextRecordingAsync);
    }

    /// <summary>
    /// Advances to the next recording on the current page only, ordered by local creation time and
    /// then by file name ignoring case. For example, an item at 10:00 and two at 10:05 named "b"
    /// and "A" play as 10:00, "A", "b". It stops at the last item or when the selection is no
    /// longer on the page.
    /// </summary>
    protected async Task TryAutoContinueToNextRecordingAsync()
    {
        if (_selectedRecording is null)
        {
            return;
        }

        var orderedRecordings = (_recordings?.Items ?? [])
            .OrderBy(recording => recording.CreatedAtLocal)
            .ThenBy(recording => recording.FileName, StringComparer.OrdinalIgnoreCase)
            .ToList();
        if (orderedRecordings.Count == 0)
        {
            return;
        }

        // Matches by Id ignoring case, the same rule LoadRecordingsAsync uses when it keeps a
        // selection.
        var currentIndex = orderedRecordings.FindIndex(recording =>
            string.Equals(recording.Id, _selectedRecording.Id, StringComparison.OrdinalIgnoreCase));
        if (currentIndex < 0 || currentIndex + 1 >= orderedRecordings.Count)
        {
            return;
        }

        _selectedRecording = orderedRecordings[currentIndex + 1];
        await LoadStreamForSelectedRecordingAsync();
        StateHasChanged();
    }

    /// <summary>
    /// Virtual so derived pages can choose another period. The default floors the interval at one
    /// minute, e.g. 0 gives 1 minute.
    /// </summary>
    protected virtual TimeSpan GetStorageAutoRefreshPeriod()
    {
        var minutes = Math.Max(1, _storageAutoRefreshIntervalMinutes);
        return TimeSpan.FromMinutes(minutes);
    }

    /// <summary>
    /// Resolves authentication first. Unauthenticated users get the login state with loading turned
    /// off, and data loading happens only after a successful check here or in LoginAsync.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await EnsureAuthenticationStateAsync();
        if (!_isAuthenticated)
        {
            _isLoading = false;
            StateHasChanged();
            return;
        }

        await InitializeAfterAuthenticationAsync();
    }

    /// <summary>
    /// Asks the server for the auth mode and sign-in state. A null reply means password mode and
    /// signed out, and a 401 simply means signed out. Any other failure also signs out but keeps
    /// the message in _error. The finally block always marks the state resolved and informs the
    /// shell.
    /// </summary>
    protected async Task EnsureAuthenticationStateAsync()
    {
        try
        {
            var status = await Api.GetAuthStatusAsync();
            _authenticationMode = status?.Mode ?? WebPlayerAuthenticationMode.Password;
            // A blank provider name is replaced by a localized generic name, so the OAuth subtitle
            // and button never show an empty name.
            _authenticationDisplayName = string.IsNullOrWhiteSpace(status?.OAuthDisplayName)
                ? S("Auth_OAuthDisplayName_Generic_20260404")
                : status.OAuthDisplayName!;
            _isAuthenticated = status?.IsAuthenticated == true;
        }
        catch (HttpRequestException ex) when (IsUnauthorized(ex))
        {
            _isAuthenticated = false;
        }
        catch (Exception ex)
        {
            _isAuthenticated = false;
            _error = ex.Message;
        }
        finally
        {
            _authStateResolved = true;
            ShellControls?.SetAuthenticationState(_isAuthenticated);
        }
    }

    /// <summary>
    /// Handler metadata is loaded before the data reload, so the edit checks and the add-storage
    /// dialog can use it once the storages render.
    /// </summary>
    protected async Task InitializeAfterAuthenticationAsync()
    {
        await LoadHandlerDescriptorsAsync();
        await ReloadAsync();
    }

    /// <summary>
    /// Runs after every render, but only for authenticated pages that support playback. It pushes
    /// the current stream to the player only when the URL or MIME type changed, so rerenders caused
    /// by unrelated state do not restart the video.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!_isAuthenticated || !SupportsPlayback)
        {
            return;
        }

        try
        {
            // A disconnected circuit or unavailable interop, such as during prerendering, skips
            // this render, and a later render retries.
            await EnsureVideoModuleAsync();
        }
        catch (JSDisconnectedException)
        {
            return;
        }
        catch (InvalidOperationException)
        {
            return;
        }

        if (_videoModule is null)
        {
            return;
        }

        var streamUrl = ActiveStreamUrl;
        // Without a selection or MIME type, the player is told the stream is MP4 video.
        var mimeType = _selectedRecording?.MimeType ?? "video/mp4";

        if (string.Equals(_lastStreamUrl, streamUrl, StringComparison.Ordinal) &&
            string.Equals(_lastStreamMime, mimeType, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        _lastStreamUrl = streamUrl;
        _lastStreamMime = mimeType;
        // Passes the .NET reference so the script can later call HandlePlaybackEndedAsync, along
        // with the stored rate, volume fraction and mute state.
        await _videoModule.InvokeVoidAsync("syncVideoPlayer", VideoElementDomId, streamUrl, mimeType, _dotNetReference, _playbackRate, _volumePercent / 100.0d, _isMuted);
    }

    /// <summary>
    /// Reloads everything plus the first page of recordings and clears the selection. While the
    /// configuration is locked or invalid, the recording query is skipped and an empty first page
    /// of size 25 is shown instead. The finally block resets the loading flag even when a 401
    /// returns early.
    /// </summary>
    protected async Task ReloadAsync()
    {
        _isLoading = true;
        _error = null;
        StateHasChanged();

        try
        {
            await FetchSummaryAndStoragesAsync();

            if (_isConfigurationLocked || _isConfigurationInvalid)
            {
                _selectedRecording = null;
                ClearActiveStream();
                _recordings = new PagedResult<RecordingFileDto>([], 1, 25, 0);
            }
            else
            {
                await LoadRecordingsAsync(1);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _error = ex.Message;
        }
        finally
        {
            _isLoading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Full fetch used after user actions: summary, storages and settings, then backups and support
    /// info, one after another.
    /// </summary>
    protected async Task FetchSummaryAndStoragesAsync(CancellationToken cancellationToken = default)
    {
        await FetchSummaryAndStoragesCoreAsync(cancellationToken);
        await RefreshBackupsAsync(cancellationToken);
        await RefreshSupportInfoAsync(cancellationToken);
    }

    /// <summary>
    /// Leaner variant for the timer-driven refresh that skips backups and support info.
    /// </summary>
    protected async Task FetchSummaryAndStoragesLightweightAsync(CancellationToken cancellationToken = default)
    {
        await FetchSummaryAndStoragesCoreAsync(cancellationToken);
    }

    /// <summary>
    /// Starts the three requests together and awaits them as a group. If any one fails, the
    /// exception propagates and none of the fields are updated.
    /// </summary>
    private async Task FetchSummaryAndStoragesCoreAsync(CancellationToken cancellationToken = default)
    {
        var summaryTask = Api.GetSummaryAsync(cancellationToken);
        var storagesTask = Api.GetStoragesAsync(cancellationToken);
        var settingsTask = Api.GetPlayerSettingsAsync(cancellationToken);

        await Task.WhenAll(summaryTask, storagesTask, settingsTask);

        _summary = await summaryTask;
        _storages = await storagesTask;
        // Drops a storage filter whose storage was removed or disabled, so the filter never points
        // at something the filter list no longer offers.
        if (_selectedStorageId.HasValue && !_storages.Any(storage => storage.Id == _selectedStorageId.Value && storage.IsEnabled))
        {
            _selectedStorageId = null;
        }

        var settings = await settingsTask;
        if (settings is not null)
        {
            ApplySettings(settings);
        }
    }

    /// <summary>
    /// Copies server settings into the fields. It restarts the background refresh when the interval
    /// or the locked or invalid state changed, or when no loop runs although one should; e.g. a
    /// loop started at 60 minutes restarts when settings now say 30.
    /// </summary>
    protected void ApplySettings(PlayerSettingsDto settings)
    {
        var previousConfigurationLocked = _isConfigurationLocked;
        var previousConfigurationInvalid = _isConfigurationInvalid;

        _debugMode = settings.DebugMode;
        _extendedLogging = settings.ExtendedLogging;
        _globalUiScale = settings.GlobalUiScale;
        _maximumTempSizeGiB = settings.MaximumTempSizeGiB;
        _rememberPasswordInSession = settings.RememberEncryptionPasswordInSession;
        // The interval is floored at 1 here too, so a server value of 0 or less runs as one
        // minute.
        _storageAutoRefreshIntervalMinutes = Math.Max(1, settings.StorageAutoRefreshIntervalMinutes);
        _isConfigurationEncrypted = settings.IsConfigurationEncrypted;
        _isConfigurationLocked = settings.IsConfigurationLocked;
        _isConfigurationInvalid = settings.IsConfigurationInvalid;
        _tempDirectoryPath = settings.TempDirectoryPath;
        _tempUsageGiB = settings.TempUsageGiB;
        _tempUsagePercent = settings.TempUsagePercent;

        // _configuredStorageAutoRefreshIntervalMinutes is null whenever no loop runs, so the first
        // comparison is then true and the restart is attempted again. ConfigureStorageAutoRefresh
        // itself refuses to start while signed out, locked or invalid.
        if (_configuredStorageAutoRefreshIntervalMinutes != _storageAutoRefreshIntervalMinutes ||
            previousConfigurationLocked != _isConfigurationLocked ||
            previousConfigurationInvalid != _isConfigurationInvalid ||
            (_storageAutoRefreshCts is null && _isAuthenticated && !_isConfigurationLocked && !_isConfigurationInvalid))
        {
            ConfigureStorageAutoRefresh();
        }
    }

    /// <summary>
    /// Sends all editable settings in one request built from the current fields, then applies the
    /// server's reply, so any values the server adjusts replace the local ones. A call made while a
    /// save is in progress returns at once.
    /// </summary>
    protected async Task PersistSettingsAsync(bool showSuccessToast = false)
    {
        if (_isSavingSettings)
        {
            return;
        }

        _isSavingSettings = true;
        _error = null;
        StateHasChanged();

        try
        {
            var updated = await Api.UpdatePlayerSettingsAsync(new UpdatePlayerSettingsRequestDto(
                _debugMode,
                _extendedLogging,
                _globalUiScale,
                _maximumTempSizeGiB,
                _rememberPasswordInSession,
                _storageAutoRefreshIntervalMinutes));
            if (updated is not null)
            {
                ApplySettings(updated);
            }

            if (showSuccessToast)
            {
                Snackbar.Add(S("Settings_DebugMode_SaveSuccess"), Severity.Success);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _error = ex.Message;
            Snackbar.Add(S("Settings_DebugMode_SaveFailed"), Severity.Error);
        }
        finally
        {
            _isSavingSettings = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Turning debug mode on also turns extended logging on; turning it off leaves extended logging
    /// as it was. Only this change shows a success toast.
    /// </summary>
    protected async Task OnDebugModeChangedAsync(bool value)
    {
        _debugMode = value;
        if (value)
        {
            _extendedLogging = true;
        }

        await PersistSettingsAsync(showSuccessToast: true);
    }

    protected async Task OnExtendedLoggingChangedAsync(bool value)
    {
        _extendedLogging = value;
        await PersistSettingsAsync();
    }

    /// <summary>
    /// Clamps the scale to 0.5 to 2.5, e.g. 3.0 is saved as 2.5 and renders as "font-size:250%;".
    /// </summary>
    protected async Task OnGlobalUiScaleChangedAsync(double value)
    {
        _globalUiScale = Math.Clamp(value, 0.5d, 2.5d);
        await PersistSettingsAsync();
    }

    /// <summary>
    /// The temp size limit never goes below 1 GiB, e.g. 0.25 is saved as 1.
    /// </summary>
    protected async Task OnMaximumTempSizeChangedAsync(double value)
    {
        _maximumTempSizeGiB = Math.Max(1.0d, value);
        await PersistSettingsAsync();
    }

    protected async Task OnRememberPasswordChangedAsync(bool value)
    {
        _rememberPasswordInSession = value;
        await PersistSettingsAsync();
    }

    /// <summary>
    /// The save goes through ApplySettings, which restarts the refresh loop with the new interval.
    /// </summary>
    protected async Task OnStorageAutoRefreshIntervalChangedAsync(int value)
    {
        _storageAutoRefreshIntervalMinutes = Math.Max(1, value);
        await PersistSettingsAsync();
    }

    /// <summary>
    /// Stops any running loop first, so at most one loop exists, then starts a new one only while
    /// signed in with a usable configuration. The loop task is not awaited; it ends through
    /// cancellation.
    /// </summary>
    protected void ConfigureStorageAutoRefresh()
    {
        StopStorageAutoRefreshLoop();
        if (!_isAuthenticated || _isConfigurationLocked || _isConfigurationInvalid)
        {
            return;
        }

        _configuredStorageAutoRefreshIntervalMinutes = _storageAutoRefreshIntervalMinutes;
        _storageAutoRefreshCts = new CancellationTokenSource();
        _ = RunStorageAutoRefreshLoopAsync(_storageAutoRefreshCts.Token);
    }

    /// <summary>
    /// Clears both fields before cancelling, so ApplySettings immediately sees that no loop runs;
    /// cancelling ends the loop's pending timer wait.
    /// </summary>
    protected void StopStorageAutoRefreshLoop()
    {
        var cts = _storageAutoRefreshCts;
        if (cts is null)
        {
            return;
        }

        _storageAutoRefreshCts = null;
        _configuredStorageAutoRefreshIntervalMinutes = null;
        cts.Cancel();
        cts.Dispose();
    }

    /// <summary>
    /// Reads the period once when the timer is created, so an interval change needs a restart
    /// through ConfigureStorageAutoRefresh. The first refresh comes after one full period, not at
    /// start, and cancellation ends the loop quietly.
    /// </summary>
    private async Task RunStorageAutoRefreshLoopAsync(CancellationToken cancellationToken)
    {
        try
        {
            using var timer = new PeriodicTimer(GetStorageAutoRefreshPeriod());
            while (await timer.WaitForNextTickAsync(cancellationToken))
            {
                await RefreshStoragesAutomaticallyAsync(cancellationToken);
            }
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// The automatic refresh runs only when no load, refresh, mutation, import, cloud connection,
    /// save or unlock is in progress. A blocked tick is skipped, not queued.
    /// </summary>
    private bool CanRunAutomaticStorageRefresh()
    {
        return _isAuthenticated
               && !_isConfigurationLocked
               && !_isConfigurationInvalid
               && !_isLoading
               && !_isLoadingRecordings
               && !_isRefreshing
               && !_isMutatingStorage
               && !_isImportingConfig
               && !_isConnectingCloud
               && !_isSavingSettings
               && !_isUnlockingConfiguration;
    }

    /// <summary>
    /// Checks the busy flags, tries the gate without waiting, and checks again after getting it,
    /// because a manual action may have started in the meantime. A 401 logs out, which also stops
    /// this loop; other errors appear in _error.
    /// </summary>
    private async Task RefreshStoragesAutomaticallyAsync(CancellationToken cancellationToken)
    {
        if (!CanRunAutomaticStorageRefresh())
        {
            return;
        }

        var gateAcquired = false;
        try
        {
            // A timeout of zero returns false at once when a manual refresh holds the gate, so the
            // timer never waits behind user actions.
            gateAcquired = await _storageRefreshWorkGate.WaitAsync(0, cancellationToken);
            if (!gateAcquired || !CanRunAutomaticStorageRefresh())
            {
                return;
            }

            // Asks the server to refresh all storages, then rereads the lightweight state and the
            // current recording page.
            await Api.TriggerRefreshAsync(true, cancellationToken);
            await RefreshViewAfterAutomaticStorageRefreshAsync(cancellationToken);
            await InvokeAsync(StateHasChanged);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _error = ex.Message;
            await InvokeAsync(StateHasChanged);
        }
        finally
        {
            // Releases the gate only if this tick acquired it, so a release never frees a slot
            // held by a manual refresh.
            if (gateAcquired)
            {
                _storageRefreshWorkGate.Release();
            }
        }
    }

    /// <summary>
    /// Keeps the current page and selection, so a background refresh does not interrupt playback.
    /// Pages without playback, and locked or invalid configurations, get only the storage data.
    /// </summary>
    private async Task RefreshViewAfterAutomaticStorageRefreshAsync(CancellationToken cancellationToken)
    {
        await FetchSummaryAndStoragesLightweightAsync(cancellationToken);
        if (_isConfigurationLocked || _isConfigurationInvalid || !SupportsPlayback)
        {
            return;
        }

        await LoadRecordingsAsync(CurrentPage, clearSelectedRecording: false, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Lists backups and preselects the first one when none is chosen. The encryption flag comes
    /// from the entry whose file name matches exactly, and it is false when that name is no longer
    /// listed.
    /// </summary>
    protected async Task RefreshBackupsAsync(CancellationToken cancellationToken = default)
    {
        _availableBackups = await Api.GetBackupsAsync(cancellationToken);
        if (string.IsNullOrWhiteSpace(_selectedBackupFileName))
        {
            _selectedBackupFileName = _availableBackups.FirstOrDefault()?.FileName;
        }

        _selectedBackupIsEncrypted = _availableBackups.FirstOrDefault(backup => backup.FileName == _selectedBackupFileName)?.IsEncrypted == true;
    }

    /// <summary>
    /// Switching to an unencrypted backup forgets any typed backup password.
    /// </summary>
    protected Task OnSelectedBackupChangedAsync(string fileName)
    {
        _selectedBackupFileName = fileName;
        _selectedBackupIsEncrypted = _availableBackups.FirstOrDefault(backup => backup.FileName == fileName)?.IsEncrypted == true;
        if (!_selectedBackupIsEncrypted)
        {
            _backupPassword = null;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Restores the selected backup with the optional password. On success it clears the password
    /// and reloads handlers and all data, as after unlocking; a failure shows the server's message
    /// or a localized fallback.
    /// </summary>
    protected async Task LoadSelectedBackupAsync()
    {
        if (string.IsNullOrWhiteSpace(_selectedBackupFileName))
        {
            return;
        }

        try
        {
            var result = await Api.LoadBackupAsync(new LoadBackupRequestDto(_selectedBackupFileName, _backupPassword));
            if (result?.Success == true)
            {
                Snackbar.Add(S("Settings_BackupLoaded"), Severity.Success);
                _backupPassword = null;
                await LoadHandlerDescriptorsAsync();
                await ReloadAsync();
            }
            else
            {
                Snackbar.Add(result?.Message ?? S("Settings_BackupLoadFailed"), Severity.Error);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// Settings are reread whether clearing succeeded or not, so the temp usage figures match what
    /// the server reports afterwards.
    /// </summary>
    protected async Task ClearTempDirectoryAsync()
    {
        try
        {
            var result = await Api.ClearTempDirectoryAsync();
            if (result?.Success == true)
            {
                Snackbar.Add(S("Toast_TempCleared"), Severity.Success);
            }
            else
            {
                Snackbar.Add(result?.Message ?? S("Settings_TempClearFailed"), Severity.Error);
            }

            var settings = await Api.GetPlayerSettingsAsync();
            if (settings is not null)
            {
                ApplySettings(settings);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// Asks for the new password twice through the browser prompt. Cancelling or a blank first
    /// entry stops silently, and a second entry that differs by ordinal comparison stops with a
    /// warning. After success, settings are reread so the encrypted flag updates.
    /// </summary>
    protected async Task ShowEncryptConfigurationDialogAsync()
    {
        var password = await PromptAsync("Prompt_EnterNewPassword_Message");
        if (string.IsNullOrWhiteSpace(password))
        {
            return;
        }

        var confirm = await PromptAsync("Prompt_ConfirmPassword_Message");
        if (!string.Equals(password, confirm, StringComparison.Ordinal))
        {
            Snackbar.Add(S("Toast_PasswordMismatch"), Severity.Warning);
            return;
        }

        try
        {
            var result = await Api.EncryptConfigurationAsync(new ConfigurationPasswordRequestDto(password));
            if (result?.Success == true)
            {
                Snackbar.Add(S("Toast_ConfigEncrypted"), Severity.Success);
                var settings = await Api.GetPlayerSettingsAsync();
                if (settings is not null)
                {
                    ApplySettings(settings);
                }
            }
            else
            {
                Snackbar.Add(result?.Message ?? S("Settings_ConfigActionFailed"), Severity.Error);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// Needs the current password, a new one and its confirmation, and each prompt can end the
    /// flow. The success toast is the same one shown after encrypting.
    /// </summary>
    protected async Task ShowChangeConfigurationPasswordDialogAsync()
    {
        var currentPassword = await PromptAsync("Settings_CurrentPassword");
        if (string.IsNullOrWhiteSpace(currentPassword))
        {
            return;
        }

        var newPassword = await PromptAsync("Prompt_EnterNewPassword_Message");
        if (string.IsNullOrWhiteSpace(newPassword))
        {
            return;
        }

        var confirm = await PromptAsync("Prompt_ConfirmPassword_Message");
        if (!string.Equals(newPassword, confirm, StringComparison.Ordinal))
        {
            Snackbar.Add(S("Toast_PasswordMismatch"), Severity.Warning);
            return;
        }

        try
        {
            var result = await Api.ChangeConfigurationPasswordAsync(new ChangeConfigurationPasswordRequestDto(currentPassword, newPassword));
            if (result?.Success == true)
            {
                Snackbar.Add(S("Toast_ConfigEncrypted"), Severity.Success);
            }
            else
            {
                Snackbar.Add(result?.Message ?? S("Settings_ConfigActionFailed"), Severity.Error);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// Removal asks once for the current password with no confirmation step, then rereads settings
    /// after success.
    /// </summary>
    protected async Task ShowRemoveEncryptionDialogAsync()
    {
        var currentPassword = await PromptAsync("Settings_CurrentPassword");
        if (string.IsNullOrWhiteSpace(currentPassword))
        {
            return;
        }

        try
        {
            var result = await Api.RemoveConfigurationEncryptionAsync(new ConfigurationPasswordRequestDto(currentPassword));
            if (result?.Success == true)
            {
                Snackbar.Add(S("Toast_ConfigUnencrypted"), Severity.Success);
                var settings = await Api.GetPlayerSettingsAsync();
                if (settings is not null)
                {
                    ApplySettings(settings);
                }
            }
            else
            {
                Snackbar.Add(result?.Message ?? S("Settings_ConfigActionFailed"), Severity.Error);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// A blank password sets a local error without calling the server. The remember-in-session
    /// setting is sent along with the password.
    /// </summary>
    protected async Task UnlockConfigurationAsync()
    {
        if (string.IsNullOrWhiteSpace(_unlockPassword))
        {
            _unlockError = S("Auth_PasswordRequired");
            return;
        }

        _isUnlockingConfiguration = true;
        _unlockError = null;
        StateHasChanged();

        try
        {
            var result = await Api.UnlockConfigurationAsync(new UnlockConfigurationRequestDto(_unlockPassword, _rememberPasswordInSession));
            if (result?.Success == true)
            {
                // The flags are cleared locally before reloading so the locked view goes away at
                // once; ReloadAsync then rereads the actual settings.
                _isConfigurationLocked = false;
                _isConfigurationInvalid = false;
                _unlockPassword = null;
                await LoadHandlerDescriptorsAsync();
                await ReloadAsync();
            }
            else
            {
                _unlockError = result?.Message ?? S("Auth_InvalidPassword");
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _unlockError = ex.Message;
        }
        finally
        {
            _isUnlockingConfiguration = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// A null reply leaves the text empty, which CopySupportInfoAsync treats as a reason to fetch
    /// again.
    /// </summary>
    protected async Task RefreshSupportInfoAsync(CancellationToken cancellationToken = default)
    {
        var info = await Api.GetSupportInfoAsync(cancellationToken);
        _supportInfoText = info?.SystemInfo ?? string.Empty;
    }

    protected async Task OpenDocumentationAsync()
    {
        await JS.InvokeVoidAsync("window.open", DocumentationUrl, "_blank");
    }

    /// <summary>
    /// Fetches support info first when none is cached, then writes it to the clipboard. Any
    /// failure, including a fetch error or a denied clipboard permission, shows the same
    /// unavailable warning.
    /// </summary>
    protected async Task CopySupportInfoAsync()
    {
        try
        {
            if (string.IsNullOrWhiteSpace(_supportInfoText))
            {
                await RefreshSupportInfoAsync();
            }

            await JS.InvokeVoidAsync("navigator.clipboard.writeText", _supportInfoText);
            Snackbar.Add(S("Clipboard_Copied"), Severity.Success);
        }
        catch
        {
            Snackbar.Add(S("Clipboard_Unavailable"), Severity.Warning);
        }
    }

    /// <summary>
    /// Starts a browser download from the support log endpoint under the app's base URI, through
    /// the video module.
    /// </summary>
    protected async Task SaveSupportLogZipAsync()
    {
        try
        {
            var url = new Uri(new Uri(Navigation.BaseUri), "api/player/support-log-zip").ToString();
            await TriggerBrowserDownloadAsync(url);
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// Shows the browser's prompt with localized text and an empty default. A cancel and any
    /// interop failure both come back as null, so callers treat them alike.
    /// </summary>
    protected async Task<string?> PromptAsync(string messageResourceKey)
    {
        try
        {
            return await JS.InvokeAsync<string?>("prompt", S(messageResourceKey), string.Empty);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Manual full refresh. A second click while one runs is ignored, and the gate makes it wait
    /// for any automatic refresh in progress before asking the server to refresh and then reloading
    /// everything.
    /// </summary>
    protected async Task TriggerRefreshAsync()
    {
        if (_isRefreshing)
        {
            return;
        }

        _isRefreshing = true;
        _error = null;
        StateHasChanged();

        var gateAcquired = false;

        try
        {
            // A blocking wait, unlike the automatic path: the user's request is delayed, never
            // skipped.
            await _storageRefreshWorkGate.WaitAsync();
            gateAcquired = true;
            await Api.TriggerRefreshAsync(true);
            await ReloadAsync();
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _error = ex.Message;
        }
        finally
        {
            if (gateAcquired)
            {
                _storageRefreshWorkGate.Release();
            }

            _isRefreshing = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Loads one page of 25 with the current filters. It separately loads the dates that have
    /// recordings under the same filters except the date, so the calendar can mark other days.
    /// Fields change only after both requests succeed, so a failure keeps the previous page on
    /// screen.
    /// </summary>
    protected async Task LoadRecordingsAsync(int page, bool clearSelectedRecording = true, CancellationToken cancellationToken = default)
    {
        // Pages below 1 are treated as 1, e.g. 0 or -3 load page 1.
        if (page < 1)
        {
            page = 1;
        }

        _isLoadingRecordings = true;
        _error = null;
        StateHasChanged();

        try
        {
            var result = await Api.GetRecordingsAsync(
                _selectedStorageId,
                null,
                SelectedDateOnly,
                _selectedMediaType,
                _searchTerm,
                page,
                25,
                cancellationToken);

            var availableDates = await Api.GetRecordingDatesAsync(
                _selectedStorageId,
                null,
                _selectedMediaType,
                _searchTerm,
                cancellationToken);

            _recordings = result;
            _recordingDateLookup.Clear();
            foreach (var date in availableDates?.Dates ?? Array.Empty<DateOnly>())
            {
                _recordingDateLookup.Add(date);
            }

            // By default the selection and stream are dropped. When asked to keep them, the
            // selected item is replaced by its fresh copy from the new page, or kept as it is when
            // it is not on that page.
            if (clearSelectedRecording)
            {
                _selectedRecording = null;
                ClearActiveStream();
            }
            else if (_selectedRecording is not null && _recordings is not null)
            {
                var matchingRecording = _recordings.Items.FirstOrDefault(recording =>
                    string.Equals(recording.Id, _selectedRecording.Id, StringComparison.OrdinalIgnoreCase));
                if (matchingRecording is not null)
                {
                    _selectedRecording = matchingRecording;
                }
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _error = ex.Message;
        }
        finally
        {
            _isLoadingRecordings = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Any filter change starts again at page 1, since the old page number may lie past the new
    /// total.
    /// </summary>
    protected async Task ApplyFiltersAsync()
    {
        await LoadRecordingsAsync(1);
    }

    /// <summary>
    /// A null storage is ignored; otherwise the storage becomes the filter and the list restarts at
    /// page 1.
    /// </summary>
    protected async Task OnStorageSelectedAsync(StorageSummaryDto? storage)
    {
        if (storage is null)
        {
            return;
        }

        _selectedStorageId = storage.Id;
        await LoadRecordingsAsync(1);
    }

    /// <summary>
    /// Rows without an item are ignored. A click selects the recording and requests its stream at
    /// once.
    /// </summary>
    protected async Task OnRecordingRowClicked(TableRowClickEventArgs<RecordingFileDto> args)
    {
        if (args.Item is null)
        {
            return;
        }

        _selectedRecording = args.Item;
        await LoadStreamForSelectedRecordingAsync();
    }

    /// <summary>
    /// The date filter goes back to today, not to no date, so cleared filters show today's
    /// recordings.
    /// </summary>
    protected async Task ClearFiltersAsync()
    {
        _selectedStorageId = null;
        _selectedMediaType = null;
        _selectedDate = DateTime.Today;
        _searchTerm = null;
        await LoadRecordingsAsync(1);
    }

    /// <summary>
    /// Same pattern as TriggerRefreshAsync, but for one storage. Both share _isRefreshing and the
    /// gate, so only one manual refresh of either kind runs at a time.
    /// </summary>
    protected async Task RefreshSingleStorageAsync(StorageSummaryDto storage)
    {
        if (_isRefreshing)
        {
            return;
        }

        _isRefreshing = true;
        _error = null;
        StateHasChanged();

        var gateAcquired = false;
        try
        {
            await _storageRefreshWorkGate.WaitAsync();
            gateAcquired = true;
            await Api.TriggerStorageRefreshAsync(storage.Id, true);
            await ReloadAsync();
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _error = ex.Message;
        }
        finally
        {
            if (gateAcquired)
            {
                _storageRefreshWorkGate.Release();
            }

            _isRefreshing = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Up and down both use MoveStorageAsync and differ only in the API call and the toast text.
    /// </summary>
    protected Task MoveStorageUpAsync(StorageSummaryDto storage)
    {
        return MoveStorageAsync(
            storage,
            async storageId => await Api.MoveStorageUpAsync(storageId),
            S("Player_StorageMovedUp_20260321"));
    }

    protected Task MoveStorageDownAsync(StorageSummaryDto storage)
    {
        return MoveStorageAsync(
            storage,
            async storageId => await Api.MoveStorageDownAsync(storageId),
            S("Player_StorageMovedDown_20260321"));
    }

    /// <summary>
    /// Runs inside ExecuteStorageMutation, which handles errors and the busy flag. Storages are
    /// refetched even when the move was refused, so the shown order follows the server after either
    /// outcome.
    /// </summary>
    private async Task MoveStorageAsync(StorageSummaryDto storage, Func<Guid, Task<PlayerActionResultDto?>> action, string successMessage)
    {
        await ExecuteStorageMutation(async () =>
        {
            var result = await action(storage.Id);
            await FetchSummaryAndStoragesAsync();

            if (result?.Success == true)
            {
                Snackbar.Add(successMessage, Severity.Success);
            }
            else
            {
                Snackbar.Add(S("Player_StorageMoveUnavailable_20260321"), Severity.Warning);
            }
        });
    }

    /// <summary>
    /// Gives calendar days found in _recordingDateLookup a CSS class; other days get none.
    /// </summary>
    protected string GetRecordingDateCssClass(DateTime day)
    {
        return _recordingDateLookup.Contains(DateOnly.FromDateTime(day.Date))
            ? "cc-date-has-recording"
            : string.Empty;
    }

    /// <summary>
    /// Replaces the handler list and rebuilds the lookup; if two ids differ only in case, the later
    /// one wins. On failure the previous list and lookup stay and a warning is shown, and the view
    /// rerenders either way.
    /// </summary>
    protected async Task LoadHandlerDescriptorsAsync()
    {
        try
        {
            var handlers = await Api.GetStorageHandlersAsync();
            _storageHandlers = handlers;
            _handlerLookup.Clear();
            foreach (var handler in handlers)
            {
                _handlerLookup[handler.Id] = handler;
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add($"Failed to load storage handlers: {ex.Message}", Severity.Warning);
        }
        finally
        {
            StateHasChanged();
        }
    }

    /// <summary>
    /// OAuth mode leaves the page for the provider login instead. In password mode a blank password
    /// fails locally, and every failed or rejected attempt shows the same invalid-password message,
    /// whatever the cause.
    /// </summary>
    protected async Task LoginAsync()
    {
        if (!IsPasswordAuthenticationMode)
        {
            await StartOAuthLoginAsync();
            return;
        }

        _loginError = null;

        if (string.IsNullOrWhiteSpace(_loginPassword))
        {
            _loginError = S("Auth_PasswordRequired");
            return;
        }

        _isLoggingIn = true;
        StateHasChanged();

        try
        {
            // Captured before the await, so the browser session bridge receives the value that was
            // sent even if the field changes while the request runs.
            var submittedPassword = _loginPassword!;
            var response = await Api.LoginAsync(new LoginRequestDto
            {
                Password = _loginPassword
            });

            if (response?.IsAuthenticated == true)
            {
                // The browser session is synced and the state flipped before data loading. The
                // finally block still resets the in-progress flag after this return.
                await SyncBrowserAuthSessionAsync(submittedPassword);
                _isAuthenticated = true;
                ShellControls?.SetAuthenticationState(true);
                _loginPassword = null;
                await InitializeAfterAuthenticationAsync();
                return;
            }

            _loginError = S("Auth_InvalidPassword");
        }
        catch (HttpRequestException ex) when (IsUnauthorized(ex))
        {
            _loginError = S("Auth_InvalidPassword");
        }
        catch (Exception ex)
        {
            Logger.LogDebug(ex, "Password login failed.");
            _loginError = S("Auth_InvalidPassword");
        }
        finally
        {
            _isLoggingIn = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// A forced load leaves the app for the server's OAuth login endpoint, and the in-progress flag
    /// stays set until the page unloads.
    /// </summary>
    protected Task StartOAuthLoginAsync()
    {
        _loginError = null;
        _isLoggingIn = true;
        StateHasChanged();
        Navigation.NavigateTo(BuildOAuthLoginUrl(), forceLoad: true);
        return Task.CompletedTask;
    }

    /// <summary>
    /// Applies only in password mode with a non-blank password. A failing bridge call is ignored,
    /// so it never blocks login.
    /// </summary>
    protected async Task SyncBrowserAuthSessionAsync(string password)
    {
        if (!IsPasswordAuthenticationMode)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(password))
        {
            return;
        }

        try
        {
            await JS.InvokeAsync<bool>("authSessionBridge.login", password);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Sends the current location as the return target, normalized to start with "/". For example,
    /// the base-relative "recordings?x=1" becomes returnUrl=%2Frecordings%3Fx%3D1, and the base
    /// itself becomes %2F. The login path is root-relative, unlike the base-relative API paths used
    /// elsewhere.
    /// </summary>
    protected string BuildOAuthLoginUrl()
    {
        var currentPath = Navigation.ToBaseRelativePath(Navigation.Uri);
        var normalizedPath = string.IsNullOrWhiteSpace(currentPath)
            ? "/"
            : currentPath.StartsWith("/", StringComparison.Ordinal) ? currentPath : "/" + currentPath;
        return $"/api/auth/oauth/login?returnUrl={Uri.EscapeDataString(normalizedPath)}";
    }

    /// <summary>
    /// Editing is allowed only for storages whose handler type is known from the loaded
    /// descriptors, compared ignoring case.
    /// </summary>
    protected bool CanEditStorage(StorageSummaryDto storage) => _handlerLookup.ContainsKey(storage.StorageHandlerType);

    /// <summary>
    /// Wraps storage changes with the busy flag and shared error handling.
    /// InvalidOperationException shows its raw message, a 401 logs out, and other errors use the
    /// localized storage-failure format. The flag is reset in every case.
    /// </summary>
    protected async Task ExecuteStorageMutation(Func<Task> action)
    {
        _isMutatingStorage = true;
        StateHasChanged();

        try
        {
            await action();
        }
        catch (InvalidOperationException ex)
        {
            Snackbar.Add(ex.Message, Severity.Error);
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(SF("Error_StorageOperationFailed", ex.Message), Severity.Error);
        }
        finally
        {
            _isMutatingStorage = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Needs handler metadata. Handlers that need external authentication are left out of the
    /// manual option, and the dialog's choice routes to the manual editor or to one of the three
    /// cloud providers; any other choice does nothing.
    /// </summary>
    protected async Task ShowAddStorageDialogAsync()
    {
        if (_storageHandlers.Count == 0)
        {
            Snackbar.Add(S("Player_NoHandlerMetadata"), Severity.Warning);
            return;
        }

        var manualHandlers = _storageHandlers
            .Where(h => !h.RequiresExternalAuthentication)
            .ToList();

        var storageChoiceParameters = new DialogParameters<StorageAddDialog>
        {
            { x => x.HasManualHandlers, manualHandlers.Count > 0 },
            { x => x.IsConnecting, _isConnectingCloud }
        };

        var options = new DialogOptions
        {
            CloseButton = true,
            MaxWidth = MaxWidth.Small,
            FullWidth = true
        };

        var dialog = await DialogService.ShowAsync<StorageAddDialog>(S("Wizard_AddStorage_Title"), storageChoiceParameters, options);
        var result = await dialog.Result;
        if (result is null || result.Canceled)
        {
            return;
        }

        if (result.Data is not StorageConnectChoice choice)
        {
            return;
        }

        switch (choice)
        {
            case StorageConnectChoice.Manual:
                await ShowManualStorageEditorDialogAsync(manualHandlers);
                break;
            case StorageConnectChoice.Dropbox:
                await ConnectCloudStorageAsync(DropboxProvider, DropboxDisplayName);
                break;
            case StorageConnectChoice.GoogleDrive:
                await ConnectCloudStorageAsync(GoogleDriveProvider, GoogleDriveDisplayName);
                break;
            case StorageConnectChoice.OneDrive:
                await ConnectCloudStorageAsync(OneDriveProvider, OneDriveDisplayName);
                break;
        }
    }

    /// <summary>
    /// After creation, the new storage becomes the recording filter and the list restarts at page
    /// 1. A null reply still reloads the list with the old filter.
    /// </summary>
    protected async Task ShowManualStorageEditorDialogAsync(List<StorageHandlerDescriptorDto> manualHandlers)
    {
        if (manualHandlers.Count == 0)
        {
            Snackbar.Add(S("Player_ManualHandlersUnavailable"), Severity.Warning);
            return;
        }

        var parameters = new DialogParameters<StorageEditorDialog>
        {
            { x => x.Title, S("Wizard_AddStorage_Title") },
            { x => x.Handlers, manualHandlers },
            { x => x.IsCreate, true }
        };

        var options = new DialogOptions
        {
            CloseButton = true,
            MaxWidth = MaxWidth.Medium,
            FullWidth = true
        };

        var dialog = await DialogService.ShowAsync<StorageEditorDialog>(S("Wizard_AddStorage_Title"), parameters, options);
        var result = await dialog.Result;
        if (result is null || result.Canceled)
        {
            return;
        }

        if (result.Data is not StorageMutateRequest request)
        {
            return;
        }

        await ExecuteStorageMutation(async () =>
 {
     var created = await Api.CreateStorageAsync(request);
     await FetchSummaryAndStoragesAsync();
     if (created is not null)
     {
         _selectedStorageId = created.Id;
     }

     await LoadRecordingsAsync(1);
     Snackbar.Add(S("Player_StorageCreated"), Severity.Success);
 });
    }

    /// <summary>
    /// Loads the full storage detail before opening the editor and passes all handlers, not only
    /// the manual ones. After saving, recordings reload on the current page only when this storage
    /// is the active filter.
    /// </summary>
    protected async Task ShowEditStorageDialogAsync(StorageSummaryDto storage)
    {
        if (!CanEditStorage(storage))
        {
            Snackbar.Add(S("Player_EditNotSupported"), Severity.Warning);
            return;
        }

        StorageDetailDto? detail;
        try
        {
            detail = await Api.GetStorageAsync(storage.Id);
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
            return;
        }

        if (detail is null)
        {
            Snackbar.Add(S("Player_StorageMissing"), Severity.Error);
            return;
        }

        var parameters = new DialogParameters<StorageEditorDialog>
        {
            { x => x.Title, SF("Player_EditStorageTitle", detail.Name) },
            { x => x.Handlers, _storageHandlers },
            { x => x.Storage, detail },
            { x => x.IsCreate, false }
        };

        var options = new DialogOptions
        {
            CloseButton = true,
            MaxWidth = MaxWidth.Medium,
            FullWidth = true
        };

        var dialog = await DialogService.ShowAsync<StorageEditorDialog>(S("Wizard_EditStorage_Title"), parameters, options);
        var result = await dialog.Result;
        if (result is null || result.Canceled)
        {
            return;
        }

        if (result.Data is not StorageMutateRequest request)
        {
            return;
        }

        await ExecuteStorageMutation(async () =>
 {
     await Api.UpdateStorageAsync(storage.Id, request);
     await FetchSummaryAndStoragesAsync();
     if (_selectedStorageId == storage.Id)
     {
         await LoadRecordingsAsync(CurrentPage);
     }

     Snackbar.Add(S("Player_StorageUpdated"), Severity.Success);
 });
    }

    /// <summary>
    /// The message box returns true only for the remove button; cancel and closing both stop the
    /// flow.
    /// </summary>
    protected async Task ConfirmDeleteStorageAsync(StorageSummaryDto storage)
    {
        var confirmed = await DialogService.ShowMessageBoxAsync(
            S("Player_DeleteStorageTitle"),
            SF("Player_RemoveStoragePrompt", storage.Name),
            S("Action_Remove"),
            null,
            S("Wizard_Cancel"),
            new DialogOptions { CloseButton = true });

        if (confirmed != true)
        {
            return;
        }

        await ExecuteStorageMutation(async () =>
 {
     await Api.DeleteStorageAsync(storage.Id);
     // The filter is cleared before the refetch, so deleting the filtered storage reloads the list
     // unfiltered from page 1. With a different storage selected, the recording list is left as it
     // is.
     if (_selectedStorageId == storage.Id)
     {
         _selectedStorageId = null;
     }

     await FetchSummaryAndStoragesAsync();
     if (!_selectedStorageId.HasValue)
     {
         await LoadRecordingsAsync(1);
     }

     Snackbar.Add(S("Player_StorageRemoved"), Severity.Success);
 });
    }

    /// <summary>
    /// The import flag is set while the dialog is open and cleared when it closes. Each reported
    /// error becomes a warning, and the summary of added and skipped storages is shown even when
    /// errors occurred.
    /// </summary>
    protected async Task ShowImportDialogAsync()
    {
        var options = new DialogOptions
        {
            CloseButton = true,
            MaxWidth = MaxWidth.Small,
            FullWidth = true
        };

        var reference = await DialogService.ShowAsync<ImportConfigDialog>(S("Player_ImportConfigTitle"), options);
        _isImportingConfig = true;
        StateHasChanged();

        var dialogResult = await reference.Result;
        _isImportingConfig = false;
        StateHasChanged();

        if (dialogResult is null || dialogResult.Canceled)
        {
            return;
        }

        if (dialogResult.Data is not ConfigImportResultDto resultDto)
        {
            return;
        }

        if (resultDto.Errors.Count > 0)
        {
            foreach (var error in resultDto.Errors)
            {
                Snackbar.Add(error, Severity.Warning);
            }
        }

        Snackbar.Add(SF("Player_ImportSummary", resultDto.AddedStorages, resultDto.SkippedStorages), Severity.Success);
        try
        {
            await FetchSummaryAndStoragesAsync();
            await LoadRecordingsAsync(CurrentPage);
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            _error = ex.Message;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Starts a provider connection on the server and follows the flow mode it returns. Redirect
    /// opens the authorization page and polls; manual code opens the page if one is given and asks
    /// for the pasted code; device code shows the user code and polls. A second call while one runs
    /// is ignored.
    /// </summary>
    protected async Task ConnectCloudStorageAsync(string provider, string displayName)
    {
        if (_isConnectingCloud)
        {
            return;
        }

        _isConnectingCloud = true;
        StateHasChanged();

        IDialogReference? activeDialog = null;

        try
        {
            var startResponse = await Api.StartStorageOAuthAsync(provider);
            if (startResponse is null)
            {
                Snackbar.Add(S("Player_OAuthStartFailed"), Severity.Error);
                return;
            }

            switch (startResponse.Mode)
            {
                case StorageOAuthFlowMode.Redirect:
                    if (!string.IsNullOrWhiteSpace(startResponse.AuthorizationUrl))
                    {
                        await JS.InvokeVoidAsync("window.open", startResponse.AuthorizationUrl, "_blank");
                        Snackbar.Add(SF("Player_OAuthCompleteInNewTab", displayName), Severity.Info);
                        await PollOAuthStatusAsync(provider, displayName, startResponse.State);
                        break;
                    }

                    Snackbar.Add(SF("Player_OAuthUnsupported", displayName), Severity.Error);
                    break;

                case StorageOAuthFlowMode.ManualCode:
                    if (!string.IsNullOrWhiteSpace(startResponse.AuthorizationUrl))
                    {
                        await JS.InvokeVoidAsync("window.open", startResponse.AuthorizationUrl, "_blank");
                    }

                    await HandleManualCodeFlowAsync(provider, displayName, startResponse);
                    break;

                case StorageOAuthFlowMode.DeviceCode:
                    activeDialog = await ShowDeviceOAuthDialog(displayName, startResponse);
                    // Prefers the verification address with the code already filled in, then the
                    // authorization URL, then the plain verification address.
                    var verificationUrl = startResponse.VerificationUriComplete ?? startResponse.AuthorizationUrl ?? startResponse.VerificationUri;

                    if (!string.IsNullOrWhiteSpace(verificationUrl))
                    {
                        await JS.InvokeVoidAsync("window.open", verificationUrl, "_blank");
                    }

                    Snackbar.Add(SF("Player_OAuthEnterCode", displayName), Severity.Info);
                    // The callback closes the device-code dialog once polling ends and clears the
                    // reference, so the finally block does not close it again.
                    await PollOAuthStatusAsync(provider, displayName, startResponse.State, async () =>
                    {
                        activeDialog?.Close();
                        activeDialog = null;
                    });
                    break;

                default:
                    Snackbar.Add(SF("Player_OAuthUnsupported", displayName), Severity.Error);
                    break;
            }
        }
        catch (OperationCanceledException)
        {
            Snackbar.Add(S("Player_OAuthTimedOut"), Severity.Warning);
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
        finally
        {
            // Closes a device-code dialog left open by an exception before the busy flag resets.
            activeDialog?.Close();
            _isConnectingCloud = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Polls every 2 seconds for at most 5 minutes, so there are about 150 status calls at most,
    /// the first after 2 seconds. A completed status is handled once and ends the loop, the timeout
    /// ends with a warning, and onComplete runs in every case.
    /// </summary>
    protected async Task PollOAuthStatusAsync(string provider, string displayName, string state, Func<Task>? onComplete = null)
    {
        using var cts = new CancellationTokenSource(TimeSpan.FromMinutes(5));

        try
        {
            while (!cts.IsCancellationRequested)
            {
                await Task.Delay(TimeSpan.FromSeconds(2), cts.Token);
                var status = await Api.GetStorageOAuthStatusAsync(state, cts.Token);
                if (status?.Completed == true)
                {
                    await HandleOAuthStatusAsync(status, displayName);
                    return;
                }
            }

            Snackbar.Add(SF("Player_OAuthProviderTimedOut", displayName), Severity.Warning);
        }
        catch (OperationCanceledException)
        {
            Snackbar.Add(S("Player_OAuthTimedOut"), Severity.Warning);
        }
        finally
        {
            if (onComplete is not null)
            {
                await onComplete();
            }
        }
    }

    /// <summary>
    /// Prefers the server's message over the localized default. On success it refetches storages
    /// and reloads the current recording page.
    /// </summary>
    protected async Task HandleOAuthStatusAsync(StorageOAuthStatusDto status, string displayName)
    {
        if (status.Success)
        {
            Snackbar.Add(status.Message ?? SF("Player_OAuthConnected", displayName), Severity.Success);
            await FetchSummaryAndStoragesAsync();
            await LoadRecordingsAsync(CurrentPage);
        }
        else
        {
            Snackbar.Add(status.Message ?? SF("Player_OAuthFailed", displayName), Severity.Error);
        }
    }

    /// <summary>
    /// Closing the dialog, a non-text result and a blank code all count as cancelled. The trimmed
    /// code is sent with the state from the start response, which ties it to this flow.
    /// </summary>
    protected async Task HandleManualCodeFlowAsync(string provider, string displayName, StorageOAuthStartResponseDto startResponse)
    {
        var parameters = new DialogParameters<ManualOAuthDialog>
        {
            { x => x.ProviderName, displayName },
            { x => x.Instruction, startResponse.Message ?? SF("Player_OAuthPasteCode", displayName) }
        };

        var dialog = await DialogService.ShowAsync<ManualOAuthDialog>(
            SF("Player_OAuthDialogTitle", displayName),
            parameters,
            new DialogOptions
            {
                CloseButton = true,
                MaxWidth = MaxWidth.Small
            });

        var result = await dialog.Result;
        if (result is null || result.Canceled)
        {
            Snackbar.Add(SF("Player_OAuthCancelled", displayName), Severity.Info);
            return;
        }

        if (result.Data is not string code)
        {
            Snackbar.Add(SF("Player_OAuthCancelled", displayName), Severity.Info);
            return;
        }

        if (string.IsNullOrWhiteSpace(code))
        {
            Snackbar.Add(SF("Player_OAuthCancelled", displayName), Severity.Info);
            return;
        }

        try
        {
            var status = await Api.CompleteStorageOAuthManualAsync(
                provider,
                new StorageOAuthManualCompleteRequestDto(startResponse.State, code.Trim()));

            if (status is not null)
            {
                await HandleOAuthStatusAsync(status, displayName);
            }
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(ex.Message, Severity.Error);
        }
    }

    /// <summary>
    /// Returns as soon as the dialog is shown, without awaiting its result, so polling can run
    /// while the user reads the code.
    /// </summary>
    protected async Task<IDialogReference> ShowDeviceOAuthDialog(string displayName, StorageOAuthStartResponseDto startResponse)
    {
        var parameters = new DialogParameters<DeviceOAuthDialog>
        {
            { x => x.ProviderName, displayName },
            { x => x.UserCode, startResponse.UserCode ?? string.Empty },
            { x => x.VerificationUri, startResponse.VerificationUri },
            { x => x.VerificationUriComplete, startResponse.VerificationUriComplete },
            { x => x.Message, startResponse.Message ?? S("Player_OAuthOpenVerification") }
        };

        return await DialogService.ShowAsync<DeviceOAuthDialog>(
            SF("Player_OAuthAuthorizeTitle", displayName),
            parameters,
            new DialogOptions
            {
                CloseButton = true,
                MaxWidth = MaxWidth.Small
            });
    }

    /// <summary>
    /// Clears the stream first so the player resyncs even when the new URL equals the old one. A
    /// null access shows a warning and leaves the player empty.
    /// </summary>
    protected async Task LoadStreamForSelectedRecordingAsync()
    {
        ClearActiveStream();

        if (_selectedRecording is null)
        {
            StateHasChanged();
            return;
        }

        try
        {
            var access = await Api.CreateStreamAccessAsync(_selectedRecording.Id);
            if (access is null)
            {
                Snackbar.Add(S("Player_StreamUnavailable"), Severity.Warning);
                return;
            }

            _activeStreamUrl = access.StreamUrl;
            StateHasChanged();
        }
        catch (Exception ex)
        {
            if (await TryHandleUnauthorizedAsync(ex))
            {
                return;
            }

            Snackbar.Add(SF("Error_StreamAccessFailed", ex.Message), Severity.Error);
        }
    }

    /// <summary>
    /// Resetting the last-synced values makes OnAfterRenderAsync send the next stream even if it is
    /// identical.
    /// </summary>
    protected void ClearActiveStream()
    {
        _activeStreamUrl = string.Empty;
        _lastStreamUrl = null;
        _lastStreamMime = null;
    }

    /// <summary>
    /// Only an HttpRequestException carrying status 401 counts. Other exceptions are left to the
    /// caller, which returns early when this reports true.
    /// </summary>
    protected async Task<bool> TryHandleUnauthorizedAsync(Exception ex)
    {
        if (ex is HttpRequestException { StatusCode: HttpStatusCode.Unauthorized })
        {
            await HandleUnauthorizedAsync();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Puts the page back into the login state. It stops the refresh loop, clears every busy flag
    /// so no spinner stays on, forgets unlock input and lock state, and drops the selection and
    /// stream. Rendering goes through InvokeAsync because this can run from the background loop.
    /// </summary>
    protected async Task HandleUnauthorizedAsync()
    {
        StopStorageAutoRefreshLoop();
        _isAuthenticated = false;
        _authStateResolved = true;
        _isLoggingIn = false;
        _loginError = null;
        _isLoading = false;
        _isLoadingRecordings = false;
        _isRefreshing = false;
        _isMutatingStorage = false;
        _isImportingConfig = false;
        _isConnectingCloud = false;
        _isSavingSettings = false;
        _isUnlockingConfiguration = false;
        _isConfigurationLocked = false;
        _isConfigurationInvalid = false;
        _unlockPassword = null;
        _unlockError = null;
        ShellControls?.SetAuthenticationState(false);
        ClearActiveStream();
        _selectedRecording = null;
        await InvokeAsync(StateHasChanged);
    }

    protected static bool IsUnauthorized(HttpRequestException ex)
    {
        return ex.StatusCode == HttpStatusCode.Unauthorized;
    }

    /// <summary>
    /// Highlights the row whose Id matches the selection.
    /// </summary>
    protected string RecordingRowClass(RecordingFileDto recording, int index)
    {
        return _selectedRecording?.Id == recording.Id ? "mud-table-row-selected" : string.Empty;
    }

    /// <summary>
    /// Rounds up, e.g. 51 recordings at 25 per page give 3 pages. Zero recordings give 0, and a
    /// missing result or a page size of 0 gives 1.
    /// </summary>
    protected int GetTotalPages()
    {
        return _recordings is null || _recordings.PageSize == 0
            ? 1
            : (int)Math.Ceiling((double)_recordings.TotalCount / _recordings.PageSize);
    }

    /// <summary>
    /// Joins names with commas, or returns "-" when there are none.
    /// </summary>
    protected static string FormatStorages(IReadOnlyList<StorageRefDto> storages)
    {
        return storages is null || storages.Count == 0 ? "-" : string.Join(", ", storages.Select(s => s.Name));
    }

    /// <summary>
    /// Converts a UTC or unspecified value to local time before formatting; null shows "never".
    /// </summary>
    protected static string FormatUtcTimestamp(DateTime? timestamp)
    {
        return timestamp?
            .ToLocalTime()
            .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) ?? "never";
    }

    /// <summary>
    /// Marks the value as unspecified so no time-zone conversion happens and the stored wall-clock
    /// time is shown. The pattern is fixed, but the time separator follows the current culture.
    /// </summary>
    protected static string FormatRecordingTimestamp(DateTime? timestamp)
    {
        return timestamp is null
            ? "-"
            : DateTime
                .SpecifyKind(timestamp.Value, DateTimeKind.Unspecified)
                .ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CurrentCulture);
    }

    /// <summary>
    /// Uses binary units, e.g. 1_572_864 bytes gives "1.5 MiB" and 500 gives "500 B"; the decimal
    /// separator follows the current culture.
    /// </summary>
    protected static string FormatBytes(double bytes)
    {
        return bytes switch
        {
            >= 1_073_741_824 => $"{bytes / 1_073_741_824:0.00} GiB",
            >= 1_048_576 => $"{bytes / 1_048_576:0.0} MiB",
            >= 1024 => $"{bytes / 1024:0.0} KiB",
            _ => $"{bytes:0} B"
        };
    }

    /// <summary>
    /// Null, zero or negative values give "-". Otherwise hours appear only from one hour up, e.g.
    /// 3725 gives "01:02:05" and 125 gives "02:05".
    /// </summary>
    protected static string FormatDuration(double? seconds)
    {
        if (seconds is null || seconds.Value <= 0)
        {
            return "-";
        }

        var span = TimeSpan.FromSeconds(seconds.Value);
        return span.TotalHours >= 1
            ? span.ToString(@"hh\:mm\:ss")
            : span.ToString(@"mm\:ss");
    }

    /// <summary>
    /// Plain localized lookup; SF below also formats the resource with arguments under the current
    /// UI culture.
    /// </summary>
    protected string S(string key)
    {
        return Loc[key];
    }

    protected string SF(string key, params object[] args)
    {
        return string.Format(CultureInfo.CurrentUICulture, Loc[key], args);
    }

    /// <summary>
    /// Stops the refresh loop and frees the .NET reference first, then asks the script to dispose
    /// the player and releases the module. A closed connection or an already disposed module is
    /// ignored, since the browser side can no longer be reached.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        StopStorageAutoRefreshLoop();
        _dotNetReference?.Dispose();

        if (_videoModule is null)
        {
            return;
        }

        try
        {
            await _videoModule.InvokeVoidAsync("disposeVideoPlayer", VideoElementDomId);
            await _videoModule.DisposeAsync();
        }
        catch (JSDisconnectedException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
    }
}
