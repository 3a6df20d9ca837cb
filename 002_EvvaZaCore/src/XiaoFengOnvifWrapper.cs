/*
 * Adapts the XiaoFeng.Onvif library to IOnvifLibraryWrapper, so that each operation returns a
 * FailableReturn holding a value plus a list of exceptions instead of throwing. Most networked
 * methods follow one path: build an IPEndPoint from the discovered device with CreateEndPoint,
 * create a TimeoutBudget, read the camera's system date and time, and then pass that DateTime with
 * the username and password into the authenticated media or PTZ call. PTZ replies arrive as lists
 * of strings, and a reply that holds the library's failure text is turned into an
 * InvalidOperationException. Exceptions that end a method go through AddXiaoFengException, which
 * may add a TimeoutException next to the original. Imaging, focus, night mode and most preset
 * operations answer with NotSupportedException without contacting the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using ValueOf;
using XiaoFeng.Onvif;

namespace EvvaZa.Core {
  /// <summary>
  /// OnvifLibraryWrapper implementation using XiaoFeng.Onvif
  /// </summary>
  public class XiaoFengOnvifWrapper : IOnvifLibraryWrapper {
    /// <summary>
    /// Identifies this implementation as the XiaoFeng.Onvif backend to code that holds only the
    /// IOnvifLibraryWrapper interface.
    /// </summary>
    public OnvifLibraryType LibraryType => OnvifLibraryType.XiaoFengOnvif;

    /// <summary>
    /// Creates an IPEndPoint from device IP and port values
    /// </summary>
    private IPEndPoint CreateEndPoint(IDiscoveredDevice device) {
      // Callers treat a null return as the "Failed to create endpoint" case. So a null device, IP
      // or port must stop here with a null result rather than an exception.
      if (device?.IPAddress == null || device?.Port == null) {
        Logging.Debug("XiaoFengOnvifWrapper: Device IP or Port is null");
        return null;
      }

      try {
        // The address and port are converted through their string forms and parsed again. Text
        // that is not a valid IP address makes Parse throw, and the catch below turns that into a
        // null return.
        IPAddress ipAddress = System.Net.IPAddress.Parse(device.IPAddress.ToString());
        // A port string that is not an integer, or one beyond the int range, throws here. A value
        // that fits in an int but lies outside 0 to 65535 (for example 70000) makes the IPEndPoint
        // constructor throw instead. Every one of these cases also ends in the catch and returns
        // null.
        int port = int.Parse(device.Port.ToString());
        return new System.Net.IPEndPoint(ipAddress, port);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper: Failed to create endpoint: {ex}");
        // Parsing problems are logged and reported only as a null endpoint, so the caller's
        // message never shows which field was malformed.
        return null;
      }
    }

    /// <summary>
    /// Converts timeout exceptions from XiaoFeng.Onvif and adds them to the exceptions list
    /// Transforms non-timeout exceptions that represent timeouts into TimeoutException
    /// </summary>
    private static void AddXiaoFengException(List<Exception> exceptions, Exception exception, IDiscoveredDevice device) {
      // The original exception is recorded first, so it stays in the list even when a
      // TimeoutException wrapper is appended after it.
      CoreHelper.AddException(exceptions, exception);

      // This method appends a TimeoutException only when none is in the list yet. Callers can
      // therefore look for one timeout entry without finding duplicates from repeated wrapping.
      if (exceptions.Any(ex => ex is TimeoutException)) {
        return;
      }

      // OperationCanceledException also covers TaskCanceledException, its subclass. A cancelled
      // ONVIF task is reported as a timeout, with the cancellation kept as the inner exception.
      if (exception is OperationCanceledException) {
        exceptions.Add(new TimeoutException("ONVIF request canceled before completion.", exception));
        return;
      }

      // Any other exception whose message mentions "Onvif" in any letter case is treated as an
      // unanswered host. For example, if the device's IPAddress is null, the appended message
      // reads "ONVIF host unknown host did not respond." An exception without such a message gets
      // no wrapper.
      if (!string.IsNullOrWhiteSpace(exception.Message) &&
          exception.Message.Contains("Onvif", StringComparison.OrdinalIgnoreCase)) {
        string hostDescription = device?.IPAddress?.ToString() ?? "unknown host";
        exceptions.Add(new TimeoutException($"ONVIF host {hostDescription} did not respond.", exception));
      }
    }

    /// <summary>
    /// Reports reachability and valid login. It first fetches the device clock without credentials,
    /// then runs an authenticated device-information request with that clock value, and returns
    /// true only if the library marks the second request as successful.
    /// </summary>
    public async Task<FailableReturn<bool>> TestConnectionAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // Both the username and the password (cast to string) must contain non-whitespace text. A
        // null credentials object also fails this check because of the null-conditional operators,
        // so nothing below has to guard against null credentials.
        if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace((string)credentials?.Password)) {
          Logging.Debug("XiaoFengOnvifWrapper.TestConnectionAsync: Invalid credentials");
          exceptions.Add(new ArgumentException("Invalid credentials"));
          return new FailableReturn<bool>(false, exceptions);
        }

        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<bool>(false, exceptions);
        }

        // One budget is created per call and handed to both awaited requests below, not rebuilt
        // for each request.
        var budget = new TimeoutBudget(timeoutInSeconds);
        // The device clock is read first because the authenticated request takes this DateTime as
        // a parameter, so this call has to come before GetDeviceInformation.
        DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

        // An unset DateTime (default, year 1) is the only value treated as "clock not obtained".
        // When it appears, the authenticated call is skipped, because it would otherwise receive a
        // meaningless timestamp.
        if (dateTime == default(DateTime)) {
          Logging.Debug("XiaoFengOnvifWrapper.TestConnectionAsync: Failed to get system date/time");
          exceptions.Add(new InvalidOperationException("Failed to get system date/time"));
          return new FailableReturn<bool>(false, exceptions);
        }

        var result = await XiaoFeng.Onvif.DeviceService.GetDeviceInformation(endpoint, credentials.Username, (string)credentials.Password, dateTime).WaitWithBudgetAsync(budget);
        bool success = result.Success;

        // The result is returned with a fresh empty exception list, so a false result from the
        // library comes back with no exception that explains it.
        return new FailableReturn<bool>(success, exceptions: new System.Collections.Generic.List<System.Exception>());
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.TestConnectionAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }

    /// <summary>
    /// Builds device information from a network-wide ONVIF discovery scan rather than from an
    /// authenticated query. Credentials are checked but never sent to the device, and the endpoint
    /// is built only to validate the device's address and port.
    /// </summary>
    public async Task<FailableReturn<OnvifDeviceInfo>> GetDeviceInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace((string)credentials?.Password)) {
          Logging.Debug("XiaoFengOnvifWrapper.GetDeviceInformationAsync: Invalid credentials");
          exceptions.Add(new ArgumentException("Invalid credentials"));
          return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
        }

        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        // Stops early if the budget is already used up, so the discovery scan is never started
        // with zero or negative time.
        budget.ThrowIfExpired();

        // The scan runs for the remaining budget, rounded up to whole milliseconds (1234.2
        // remaining gives 1235), and is sent to the limited broadcast address. Devices on other
        // subnets that a broadcast does not reach cannot be matched.
        List<DiscoveryOnvifInfo> discoveryResults = await DeviceService.DiscoveryOnvif((int)Math.Ceiling(budget.GetRemainingMilliseconds().Value), "255.255.255.255");
        
        // A device matches only on exact string equality between the discovered IP and the
        // device's IPAddress text. The first match wins if the scan reports the same IP more than
        // once.
        DiscoveryOnvifInfo matchingDevice = discoveryResults?.FirstOrDefault(d => 
          d.Ip == device.IPAddress.ToString());

        if (matchingDevice != null) {
          // Discovery supplies no firmware data, so FirmwareVersion stays null. Manufacturer and
          // HardwareId both take the same Hardware value, and the discovered UUID is used as the
          // serial number.
          var deviceInfo = new OnvifDeviceInfo() {
            Manufacturer = matchingDevice.Hardware,
            Model = matchingDevice.Name,
            FirmwareVersion = null,
            SerialNumber = matchingDevice.UUID,
            HardwareId = matchingDevice.Hardware
          };

          return new FailableReturn<OnvifDeviceInfo>(deviceInfo, exceptions: new System.Collections.Generic.List<System.Exception>());
        }

        // Return empty device info since DiscoveryOnvif found no matching device
        var emptyDeviceInfo = new OnvifDeviceInfo() {
          Manufacturer = "Unknown",
          Model = "Unknown",
          FirmwareVersion = null,
          SerialNumber = null,
          HardwareId = null
        };

        // A device missing from the scan still counts as a success, with "Unknown" names and no
        // exceptions. Callers cannot tell this case from a real lookup by the exception list; they
        // have to check the field values.
        return new FailableReturn<OnvifDeviceInfo>(emptyDeviceInfo, exceptions: new System.Collections.Generic.List<System.Exception>());
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.GetDeviceInformationAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<OnvifDeviceInfo>(null, exceptions);
      }
    }

    /// <summary>
    /// Lists the media profiles as their bare tokens. Only tokens come back from GetProfiles, so
    /// each OnvifProfile reuses the token for its name and video source, and the resolution and
    /// frame-rate fields stay null.
    /// </summary>
    public async Task<FailableReturn<IEnumerable<OnvifProfile>>> GetProfilesAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace((string)credentials?.Password)) {
          exceptions.Add(new ArgumentException("Invalid credentials"));
          // The failure paths return an empty sequence rather than null, so callers can enumerate
          // the value without a null check.
          return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
        }

        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

        var profileTokens = await XiaoFeng.Onvif.MediaService.GetProfiles(endpoint, credentials.Username, (string)credentials.Password, dateTime).WaitWithBudgetAsync(budget);
        
        // A device with no profiles is not treated as an error: the result is an empty sequence
        // with an empty exception list.
        if (profileTokens == null || !profileTokens.Any()) {
          return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
        }

        // The tokens are copied to a list once, so the First call below and the loop read the same
        // items without enumerating the library's result again.
        var profileTokensList = profileTokens.ToList();

        // Check PTZ support by trying to get PTZ status for the first profile
        bool supportsPtz = false;
        try {
          string firstProfile = profileTokensList.First();
          // PTZ support is probed once, on the first profile only, and the outcome is applied to
          // every profile. A device whose first profile lacks PTZ but whose other profiles have it
          // is reported as having none.
          var ptzStatus = await XiaoFeng.Onvif.PTZService.GetStatus(endpoint, credentials.Username, (string)credentials.Password, dateTime, firstProfile).WaitWithBudgetAsync(budget);
          // A null status or a status line that holds the library's failure text both leave
          // support false, as does any exception caught below.
          supportsPtz = ptzStatus != null && !ptzStatus.Any(msg => msg.Contains("请求失败"));
        } catch (Exception ex) {
          Logging.Debug(ex);
          Logging.Debug($"XiaoFengOnvifWrapper.GetProfilesAsync: PTZ status check failed: {ex}");
          // PTZ not supported or profile not active
        }

        var profiles = new System.Collections.Generic.List<OnvifProfile>();
        foreach (string profileToken in profileTokensList) {
          var profile = new OnvifProfile() {
            Token = profileToken,
            VideoSourceToken = profileToken,
            Name = profileToken,
            Width = null,
            Height = null,
            FrameRateLimit = null,
            HasPtzConfiguration = supportsPtz
          };
          profiles.Add(profile);
        }

        return new FailableReturn<IEnumerable<OnvifProfile>>(profiles, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.GetProfilesAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
      }
    }

    /// <summary>
    /// Fetches the stream address for one profile and passes on only addresses that parse as
    /// absolute URIs with a streaming or web scheme.
    /// </summary>
    public async Task<FailableReturn<string>> GetStreamUriAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace((string)credentials?.Password)) {
          Logging.Debug("XiaoFengOnvifWrapper.GetStreamUriAsync: Invalid credentials");
          exceptions.Add(new ArgumentException("Invalid credentials"));
          return new FailableReturn<string>(null, exceptions);
        }

        // The token is checked before any network traffic, so a missing token never costs a clock
        // request.
        if (string.IsNullOrWhiteSpace(profileToken)) {
          Logging.Debug("XiaoFengOnvifWrapper.GetStreamUriAsync: ProfileToken is null or empty");
          exceptions.Add(new ArgumentException("ProfileToken is null or empty"));
          return new FailableReturn<string>(null, exceptions);
        }

        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<string>(null, exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

        string streamUri = await XiaoFeng.Onvif.MediaService.GetStreamUri(endpoint, credentials.Username, (string)credentials.Password, dateTime, profileToken).WaitWithBudgetAsync(budget);
        
        // Surrounding whitespace is trimmed before parsing. A null reply, an empty reply or a
        // relative path fails here, and any of them yields a null value with an
        // InvalidOperationException.
        if (!Uri.TryCreate(streamUri?.Trim(), UriKind.Absolute, out Uri parsedStreamUri)) {
          Logging.Debug("XiaoFengOnvifWrapper.GetStreamUriAsync: Returned streamUri is not a valid absolute URI");
          exceptions.Add(new InvalidOperationException("Stream URI is not a valid absolute URI"));
          return new FailableReturn<string>(null, exceptions);
        }

        string scheme = parsedStreamUri.Scheme.ToLowerInvariant();
        bool supportedScheme = scheme == "rtsp" || scheme == "rtsps" || scheme == "http" || scheme == "https";
        if (!supportedScheme) {
          Logging.Debug($"XiaoFengOnvifWrapper.GetStreamUriAsync: Unsupported URI scheme '{parsedStreamUri.Scheme}'");
          exceptions.Add(new InvalidOperationException($"Unsupported URI scheme '{parsedStreamUri.Scheme}'"));
          return new FailableReturn<string>(null, exceptions);
        }

        // The returned text is the parsed Uri's string form, not the raw reply, so trimming and
        // Uri normalisation are already applied.
        return new FailableReturn<string>(parsedStreamUri.ToString(), exceptions: new System.Collections.Generic.List<System.Exception>());
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<string>(null, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.GetStreamUriAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<string>(null, exceptions);
      }
    }

    /// <summary>
    /// Starts continuous motion in one direction by mapping the direction to signed pan, tilt and
    /// zoom speeds. Only one axis pair, or zoom, gets a non-zero value.
    /// </summary>
    public async Task<FailableReturn<bool>> ContinuousMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, PtzDirection direction, float speed, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // The PTZ methods build the endpoint straight away; they run no credential check before
        // the request.
        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<bool>(false, exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

        double panSpeed = 0;
        double tiltSpeed = 0;
        double zoomSpeed = 0;

        // Up and Right are positive, and Down and Left take the negated speed. For UpLeft at speed
        // 0.5, this gives pan -0.5, tilt 0.5 and zoom 0. Any direction value not listed here falls
        // through with all three speeds left at 0.
        switch (direction) {
          case PtzDirection.Up:
            tiltSpeed = speed;
            break;
          case PtzDirection.Down:
            tiltSpeed = -speed;
            break;
          case PtzDirection.Left:
            panSpeed = -speed;
            break;
          case PtzDirection.Right:
            panSpeed = speed;
            break;
          case PtzDirection.UpLeft:
            panSpeed = -speed;
            tiltSpeed = speed;
            break;
          case PtzDirection.UpRight:
            panSpeed = speed;
            tiltSpeed = speed;
            break;
          case PtzDirection.DownLeft:
            panSpeed = -speed;
            tiltSpeed = -speed;
            break;
          case PtzDirection.DownRight:
            panSpeed = speed;
            tiltSpeed = -speed;
            break;
          case PtzDirection.ZoomIn:
            zoomSpeed = speed;
            break;
          case PtzDirection.ZoomOut:
            zoomSpeed = -speed;
            break;
        }

        var response = await XiaoFeng.Onvif.PTZService.ContinuousMove(endpoint, credentials.Username, (string)credentials.Password, dateTime, profileToken, panSpeed, tiltSpeed, zoomSpeed).WaitWithBudgetAsync(budget);
        // The library reports some failures as text lines instead of throwing. Any reply line that
        // contains the failure marker turns this call into a failure, while a null reply counts as
        // success.
        if (response != null && response.Any(msg => msg.Contains("请求失败"))) {
          Logging.Debug("XiaoFengOnvifWrapper.ContinuousMoveAsync: Request failed (请求失败)");
          exceptions.Add(new InvalidOperationException("Request failed (请求失败)"));
          return new FailableReturn<bool>(false, exceptions);
        }
        return new FailableReturn<bool>(true, exceptions: new System.Collections.Generic.List<System.Exception>());
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.ContinuousMoveAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }

    /// <summary>
    /// Moves the camera by offsets relative to its current position. The offsets are passed through
    /// as given, apart from the zoom adjustment below.
    /// </summary>
    public async Task<FailableReturn<bool>> RelativeMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, float speed, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<bool>(false, exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

        // Handle NaN zoom value (used when zoom camera is not available)
        float actualZoom = float.IsNaN(zoom) ? 0f : zoom;

        // The zoom sent is the NaN-adjusted value, so a NaN zoom becomes a relative zoom step of
        // 0.
        var response = await XiaoFeng.Onvif.PTZService.RelativeMove(endpoint, credentials.Username, (string)credentials.Password, dateTime, profileToken, pan, tilt, actualZoom).WaitWithBudgetAsync(budget);
        if (response != null && response.Any(msg => msg.Contains("请求失败"))) {
          Logging.Debug("XiaoFengOnvifWrapper.RelativeMoveAsync: Request failed (请求失败)");
          exceptions.Add(new InvalidOperationException("Request failed (请求失败)"));
          return new FailableReturn<bool>(false, exceptions);
        }
        return new FailableReturn<bool>(true, exceptions: new System.Collections.Generic.List<System.Exception>());
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.RelativeMoveAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }

    /// <summary>
    /// Moves the camera to absolute pan and tilt coordinates. The zoom argument is accepted for
    /// interface compatibility but never reaches the device.
    /// </summary>
    public async Task<FailableReturn<bool>> AbsoluteMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<bool>(false, exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

        // XiaoFeng.Onvif AbsoluteMove doesn't support zoom parameter
        var response = await XiaoFeng.Onvif.PTZService.AbsoluteMove(endpoint, credentials.Username, (string)credentials.Password, dateTime, profileToken, pan, tilt).WaitWithBudgetAsync(budget);
        if (response != null && response.Any(msg => msg.Contains("请求失败"))) {
          Logging.Debug("XiaoFengOnvifWrapper.AbsoluteMoveAsync: Request failed (请求失败)");
          exceptions.Add(new InvalidOperationException("Request failed (请求失败)"));
          return new FailableReturn<bool>(false, exceptions);
        }
        return new FailableReturn<bool>(true, exceptions: new System.Collections.Generic.List<System.Exception>());
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.AbsoluteMoveAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }

    /// <summary>
    /// Halts any PTZ motion on the profile. It uses the same clock-then-command sequence and the
    /// same reply-text failure check as the move methods.
    /// </summary>
    public async Task<FailableReturn<bool>> StopAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<bool>(false, exceptions);
        }

        var budget = new TimeoutBudget(timeoutInSeconds);
        DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

        var response = await XiaoFeng.Onvif.PTZService.Stop(endpoint, credentials.Username, (string)credentials.Password, dateTime, profileToken).WaitWithBudgetAsync(budget);
        if (response != null && response.Any(msg => msg.Contains("请求失败"))) {
          Logging.Debug("XiaoFengOnvifWrapper.StopAsync: Request failed (请求失败)");
          exceptions.Add(new InvalidOperationException("Request failed (请求失败)"));
          return new FailableReturn<bool>(false, exceptions);
        }
        return new FailableReturn<bool>(true, exceptions: new System.Collections.Generic.List<System.Exception>());
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.StopAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }

    /// <summary>
    /// Each focus method returns false with a NotSupportedException straight away, without awaiting
    /// anything or contacting the device.
    /// </summary>
    public async Task<FailableReturn<bool>> IsFocusSupportedAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds) {
      // XiaoFeng.Onvif does not support Imaging services - return not supported
      List<Exception> exceptions = new List<Exception> {
        new NotSupportedException("Imaging focus services not supported by XiaoFeng.Onvif")
      };
      return new FailableReturn<bool>(false, exceptions);
    }

    public async Task<FailableReturn<bool>> ContinuousFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float speed, Seconds timeoutInSeconds) {
      // XiaoFeng.Onvif does not support Imaging services - return not supported
      List<Exception> exceptions = new List<Exception> {
        new NotSupportedException("Imaging focus services not supported by XiaoFeng.Onvif")
      };
      return new FailableReturn<bool>(false, exceptions);
    }

    public async Task<FailableReturn<bool>> RelativeFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float distance, float speed, Seconds timeoutInSeconds) {
      // XiaoFeng.Onvif does not support Imaging services - return not supported
      List<Exception> exceptions = new List<Exception> {
        new NotSupportedException("Imaging focus services not supported by XiaoFeng.Onvif")
      };
      return new FailableReturn<bool>(false, exceptions);
    }

    public async Task<FailableReturn<bool>> StopFocusAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds) {
      // XiaoFeng.Onvif does not support Imaging services - return not supported
      List<Exception> exceptions = new List<Exception> {
        new NotSupportedException("Imaging focus services not supported by XiaoFeng.Onvif")
      };
      return new FailableReturn<bool>(false, exceptions);
    }

    /// <summary>
    /// Preset listing is not available here. The empty sequence keeps the value non-null for
    /// callers that enumerate it, and the exception explains why it is empty.
    /// </summary>
    public async Task<FailableReturn<IEnumerable<OnvifPreset>>> GetPresetsAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // XiaoFeng.Onvif.DeviceService doesn't expose preset services
        Logging.Debug("XiaoFengOnvifWrapper.GetPresetsAsync: Presets not supported by XiaoFeng.Onvif");
        exceptions.Add(new NotSupportedException("Presets not supported by XiaoFeng.Onvif"));
        return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.GetPresetsAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
      }
    }

    /// <summary>
    /// Preset creation is not available, so the returned preset token is null and the list holds a
    /// NotSupportedException.
    /// </summary>
    public async Task<FailableReturn<string>> SetPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetName, string presetToken, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // XiaoFeng.Onvif.DeviceService doesn't expose preset services
        Logging.Debug("XiaoFengOnvifWrapper.SetPresetAsync: Presets not supported by XiaoFeng.Onvif");
        exceptions.Add(new NotSupportedException("Presets not supported by XiaoFeng.Onvif"));
        return new FailableReturn<string>(null, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.SetPresetAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<string>(null, exceptions);
      }
    }

    /// <summary>
    /// Only the preset token "home" reaches the device, matched without regard to letter case. Any
    /// other token is reported as unsupported without network traffic.
    /// </summary>
    public async Task<FailableReturn<bool>> GoToPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // XiaoFeng.Onvif.DeviceService doesn't expose preset services, but supports "home" position via GotoHomePosition
        if (presetToken.ToLower() == "home") {
          System.Net.IPEndPoint endpoint = CreateEndPoint(device);
          if (endpoint == null) {
            exceptions.Add(new ArgumentException("Failed to create endpoint"));
            return new FailableReturn<bool>(false, exceptions);
          }

          var budget = new TimeoutBudget(timeoutInSeconds);
          DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);

          // The home-position call is sent with fixed values of 1.0 for its three trailing
          // parameters. The same reply-text check as the move methods decides success.
          var response = await XiaoFeng.Onvif.PTZService.GotoHomePosition(endpoint, credentials.Username, (string)credentials.Password, dateTime, profileToken, 1.0, 1.0, 1.0).WaitWithBudgetAsync(budget);
          if (response != null && response.Any(msg => msg.Contains("请求失败"))) {
            Logging.Debug("XiaoFengOnvifWrapper.GoToPresetAsync: Request failed (请求失败)");
            exceptions.Add(new InvalidOperationException("Request failed (请求失败)"));
            return new FailableReturn<bool>(false, exceptions);
          }
          return new FailableReturn<bool>(true, exceptions: new System.Collections.Generic.List<System.Exception>());
        } else {
          // For non-home presets, we can't use XiaoFeng.Onvif
          Logging.Debug("XiaoFengOnvifWrapper.GoToPresetAsync: Presets not supported by XiaoFeng.Onvif");
          exceptions.Add(new NotSupportedException("Presets not supported by XiaoFeng.Onvif"));
          return new FailableReturn<bool>(false, exceptions);
        }
      } catch (TimeoutException ex) {
        Logging.Debug(ex);
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.GoToPresetAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }

    /// <summary>
    /// Preset removal is not available and always reports false with a NotSupportedException.
    /// </summary>
    public async Task<FailableReturn<bool>> RemovePresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // XiaoFeng.Onvif.DeviceService doesn't expose preset services
        Logging.Debug("XiaoFengOnvifWrapper.RemovePresetAsync: Presets not supported by XiaoFeng.Onvif");
        exceptions.Add(new NotSupportedException("Presets not supported by XiaoFeng.Onvif"));
        return new FailableReturn<bool>(false, exceptions);
      } catch (Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.RemovePresetAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }

    /// <summary>
    /// Collects everything the library can report about a device into a dictionary, for
    /// diagnostics. Each step that fails writes an entry named after the step with the suffix
    /// "_Error" instead of ending the method, so partial data is always returned.
    /// </summary>
    public async Task<FailableReturn<Dictionary<string, object>>> GatherAllRawInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      Dictionary<string, object> rawData = new Dictionary<string, object>();
      // The budget is created before the outer try and shared by every step, including the
      // discovery scan at the end, so slow early steps shrink the time left for later ones.
      var budget = new TimeoutBudget(timeoutInSeconds);

      try {
        System.Net.IPEndPoint endpoint = CreateEndPoint(device);
        if (endpoint == null) {
          // The missing endpoint is recorded both in the dictionary and in the exceptions list,
          // because no other data can be gathered without an endpoint.
          rawData["Error"] = "Failed to create endpoint";
          exceptions.Add(new ArgumentException("Failed to create endpoint"));
          return new FailableReturn<Dictionary<string, object>>(rawData, exceptions);
        }

        // System date/time, capabilities and media information
        try {
          // The later requests sit inside this try because they need the DateTime. If the clock
          // fails, only SystemDateTime_Error is written, and capabilities and profiles are
          // skipped.
          DateTime dateTime = await XiaoFeng.Onvif.DeviceService.GetSystemDateAndTime(endpoint).WaitWithBudgetAsync(budget);
          rawData["SystemDateTime"] = dateTime;

          // Get device capabilities
          try {
            // Capabilities are requested without credentials or the clock value, and a failure
            // here does not stop the profile steps.
            var capabilities = await XiaoFeng.Onvif.DeviceService.GetCapabilities(endpoint).WaitWithBudgetAsync(budget);
            rawData["Capabilities"] = capabilities;
          } catch (Exception ex) {
            Logging.Debug(ex);
            rawData["Capabilities_Error"] = ex.ToString();
          }

          // Get profiles
          try {
            // A profile failure writes only Profiles_Error, and the stream, snapshot and PTZ steps
            // below are skipped because they need a profile token.
            var profiles = await XiaoFeng.Onvif.MediaService.GetProfiles(endpoint, credentials.Username, (string)credentials.Password, dateTime).WaitWithBudgetAsync(budget);
            rawData["Profiles"] = profiles;

            if (profiles != null && profiles.Any()) {
              // Only the first profile is examined, and its token becomes part of each key. A
              // first token "main", for example, yields "StreamUri_main" or
              // "StreamUri_main_Error".
              string firstProfile = profiles.First();
              
              // Get stream URI for first profile
              try {
                string streamUri = await XiaoFeng.Onvif.MediaService.GetStreamUri(endpoint, credentials.Username, (string)credentials.Password, dateTime, firstProfile).WaitWithBudgetAsync(budget);
                rawData[$"StreamUri_{firstProfile}"] = streamUri;
              } catch (Exception ex) {
                Logging.Debug(ex);
                rawData[$"StreamUri_{firstProfile}_Error"] = ex.ToString();
              }

              // Get snapshot URI for first profile
              try {
                string snapshotUri = await XiaoFeng.Onvif.MediaService.GetSnapshotUri(endpoint, credentials.Username, (string)credentials.Password, dateTime, firstProfile).WaitWithBudgetAsync(budget);
                rawData[$"SnapshotUri_{firstProfile}"] = snapshotUri;
              } catch (Exception ex) {
                Logging.Debug(ex);
                rawData[$"SnapshotUri_{firstProfile}_Error"] = ex.ToString();
              }

              // Get PTZ status if available
              try {
                var ptzStatus = await XiaoFeng.Onvif.PTZService.GetStatus(endpoint, credentials.Username, (string)credentials.Password, dateTime, firstProfile).WaitWithBudgetAsync(budget);
                if (ptzStatus != null && ptzStatus.Any(msg => msg.Contains("请求失败"))) {
                  rawData[$"PTZStatus_{firstProfile}_Error"] = "Request failed (请求失败)";
                } else {
                  // A null PTZ status is stored as an empty list, so this key always holds a list
                  // when no error key is written.
                  rawData[$"PTZStatus_{firstProfile}"] = ptzStatus ?? new List<string>();
                }
              } catch (Exception ex) {
                Logging.Debug(ex);
                rawData[$"PTZStatus_{firstProfile}_Error"] = ex.ToString();
              }
            }
          } catch (Exception ex) {
            Logging.Debug(ex);
            rawData["Profiles_Error"] = ex.ToString();
          }
        } catch (Exception ex) {
          Logging.Debug(ex);
          rawData["SystemDateTime_Error"] = ex.ToString();
        }

        // Discovery data for the device
        try {
          // Discovery runs whether or not the steps above succeeded. An expired budget throws here
          // and is recorded as Discovery_Error instead of starting a scan with no time left.
          budget.ThrowIfExpired();
          List<DiscoveryOnvifInfo> discoveryResults = await DeviceService.DiscoveryOnvif((int)Math.Ceiling(budget.GetRemainingMilliseconds().Value), "255.255.255.255");
          DiscoveryOnvifInfo matchingDevice = discoveryResults?.FirstOrDefault(d => 
            d.Ip == device.IPAddress.ToString());
          // A device the scan does not find leaves no DiscoveryInfo key and no error key.
          if (matchingDevice != null) {
            rawData["DiscoveryInfo"] = matchingDevice;
          }
        } catch (Exception ex) {
          Logging.Debug(ex);
          rawData["Discovery_Error"] = ex.ToString();
        }

      } catch (Exception ex) {
        // Only failures outside the inner try blocks reach here, and only these and the endpoint
        // failure are added to the exceptions list. Per-step errors appear in the dictionary
        // alone.
        Logging.Debug(ex);
        rawData["General_Error"] = ex.ToString();
        AddXiaoFengException(exceptions, ex, device);
      }

      // The dictionary is returned on every path, so callers must look for "_Error" keys rather
      // than rely on the exception list alone.
      return new FailableReturn<Dictionary<string, object>>(rawData, exceptions);
    }

    /// <summary>
    /// Night mode reading is not available, so the result is the NotSupported value together with a
    /// NotSupportedException, not null.
    /// </summary>
    public async Task<FailableReturn<NightMode>> GetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // XiaoFeng.Onvif does not support Imaging services - return not supported
        Logging.Debug("XiaoFengOnvifWrapper.GetNightModeAsync: XiaoFeng.Onvif does not support imaging services");
        exceptions.Add(new System.NotSupportedException("Imaging services not supported by XiaoFeng.Onvif"));
        return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
      } catch (System.Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.GetNightModeAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
      }
    }

    /// <summary>
    /// Night mode changes are not available and always report false without contacting the device.
    /// </summary>
    public async Task<FailableReturn<bool>> SetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, NightMode mode, Seconds timeoutInSeconds) {
      List<Exception> exceptions = new List<Exception>();
      try {
        // XiaoFeng.Onvif does not support Imaging services - return not supported
        Logging.Debug("XiaoFengOnvifWrapper.SetNightModeAsync: XiaoFeng.Onvif does not support imaging services");
        exceptions.Add(new System.NotSupportedException("Imaging services not supported by XiaoFeng.Onvif"));
        return new FailableReturn<bool>(false, exceptions);
      } catch (System.Exception ex) {
        Logging.Debug(ex);
        Logging.Debug($"XiaoFengOnvifWrapper.SetNightModeAsync failed: {ex}");
        AddXiaoFengException(exceptions, ex, device);
        return new FailableReturn<bool>(false, exceptions);
      }
    }
  }
}
