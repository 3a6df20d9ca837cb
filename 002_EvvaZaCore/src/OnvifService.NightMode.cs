/*
 * Reads and writes a camera's night mode over ONVIF. The get and set paths both check the device
 * and its credentials and start one timeout budget sized by NightModeTimeoutSeconds. They then
 * resolve a video source token by probing media profiles through the registered wrappers. The
 * night-mode call goes through the device's wrapper, or through the OnvifCore wrapper when the
 * device's wrapper is Unknown or XiaoFeng. Failures come back as a FailableReturn carrying
 * exceptions: reads report NightMode.NotSupported and writes report false. The set path can try
 * the wrapper call up to three times, while the read path makes one attempt.
 */
namespace EvvaZa.Core
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading.Tasks;

	public partial class OnvifService
	{
		/// <summary>
		/// On failure every exit returns NotSupported together with exceptions, so callers must
		/// test the exception list and not the mode value alone. The token lookup and the wrapper
		/// call share one budget, so time spent probing profiles shortens the timeout the wrapper
		/// call receives.
		/// </summary>
		private async Task<FailableReturn<NightMode>> GetNightModeInternal(IDevice device)
		{
			if (device == null)
			{
				Logging.Error("[ONVIF Night Mode] GetNightModeAsync called with null device");
				return new FailableReturn<NightMode>(NightMode.NotSupported, new List<Exception> { new ArgumentNullException(nameof(device)) });
			}

			Logging.Info($"[ONVIF Night Mode] GetNightModeAsync started: ip={device.DiscoveredDevice?.IPAddress}");
			// The budget starts before the credential check and the token lookup, so every later
			// step draws from the same total.
			TimeoutBudget budget = new TimeoutBudget(NightModeTimeoutSeconds);

			if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
			{
				Logging.Error("[ONVIF Night Mode] Device information or credentials missing for GetNightModeAsync");
				return new FailableReturn<NightMode>(NightMode.NotSupported, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
			}

			// Videosource token
			string videoSourceToken = await GetVideoSourceTokenAsync(device, budget.GetRemainingSeconds());
			// A null token covers every lookup failure, including missing profiles and exceptions
			// caught inside GetVideoSourceTokenAsync, so the underlying cause appears only in the
			// log.
			if (videoSourceToken == null)
			{
				Logging.Error("[ONVIF Night Mode] Failed to get video source token for GetNightModeAsync");
				return new FailableReturn<NightMode>(NightMode.NotSupported, new List<Exception> { new InvalidOperationException("Failed to get video source token") });
			}

			// Assure OnvifCore if currently xiaofeng is used (only OnvifCore does Night mode)
			IOnvifLibraryWrapper wrapper = GetWrapperForDevice(device);
			// XiaoFeng and Unknown wrappers are swapped for OnvifCore here, even when the device's
			// own wrapper is one of those, because only OnvifCore implements night mode.
			if (wrapper.LibraryType == OnvifLibraryType.Unknown || wrapper.LibraryType == OnvifLibraryType.XiaoFengOnvif)
			{
				Logging.Debug($"[ONVIF Night Mode] Current wrapper {wrapper.LibraryType} doesn't support Night mode, trying OnvifCore");
				wrapper = this._onvifCoreWrapper;
			}

			try
			{
				// Checked again here because the token lookup may already have used up the whole
				// budget.
				budget.ThrowIfExpired();
				Seconds operationTimeout = budget.GetRemainingSeconds();
				FailableReturn<NightMode> nightModeResult =
					await wrapper.GetNightModeAsync(device.DiscoveredDevice, device.DeviceCredentials, videoSourceToken, operationTimeout);

				// Failure is declared only when the result both reports exceptions and actually
				// carries some; a result that flags failure with an empty list falls through, and
				// its Data is returned as the mode.
				if (!nightModeResult.HasNoExceptions && nightModeResult.Exceptions.Any())
				{
					return new FailableReturn<NightMode>(NightMode.NotSupported, nightModeResult.Exceptions);
				}

				Logging.Info($"[ONVIF Night Mode] GetNightModeAsync successful: ip={device.DiscoveredDevice?.IPAddress}, mode={nightModeResult.Data}");
				// Success always carries a new empty exception list rather than the wrapper's own
				// list.
				return new FailableReturn<NightMode>(nightModeResult.Data, new List<Exception>());
			}
			catch (Exception ex)
			{
				// Any exception in the try, including one from the budget check, becomes
				// NotSupported with that single exception.
				Logging.Debug(ex);
				Logging.Error($"[ONVIF Night Mode] Error during GetNightModeAsync for {device.DiscoveredDevice?.IPAddress}: {ex}");
				Logging.Error($"[ONVIF Night Mode] Exception details: {ex}");
				return new FailableReturn<NightMode>(NightMode.NotSupported, new List<Exception> { ex });
			}
		}

		/// <summary>
		/// Any exception that escapes the internal path becomes a false result holding it, so
		/// nothing is thrown to the caller from here.
		/// </summary>
		public async Task<FailableReturn<bool>> SetNightModeAsync(IDevice device, NightMode mode)
		{
			try
			{
				return await this.SetNightModeInternal(device, mode);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				return new FailableReturn<bool>(false, new List<Exception> { ex });
			}
		}

		/// <summary>
		/// Returns true only when a wrapper call reports Data true with no exceptions. A returned
		/// exception list ends the loop at once without retrying. A caught TimeoutException also
		/// ends it at once, while other thrown exceptions are retried.
		/// </summary>
		private async Task<FailableReturn<bool>> SetNightModeInternal(IDevice device, NightMode mode)
		{
			if (device == null)
			{
				Logging.Error("[ONVIF Night Mode] SetNightModeAsync called with null device");
				return new FailableReturn<bool>(false, new List<Exception> { new ArgumentNullException(nameof(device)) });
			}
			Logging.Info($"[ONVIF Night Mode] SetNightModeAsync started: ip={device.DiscoveredDevice?.IPAddress}, mode={mode}");
			TimeoutBudget budget = new TimeoutBudget(NightModeTimeoutSeconds);

			if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
			{
				Logging.Error("[ONVIF Night Mode] Device information or credentials missing for SetNightModeAsync");
				return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
			}

			// Videosource token
			string videoSourceToken = await GetVideoSourceTokenAsync(device, budget.GetRemainingSeconds());
			if (videoSourceToken == null)
			{
				Logging.Error("[ONVIF Night Mode] Failed to get video source token for SetNightModeAsync");
				return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Failed to get video source token") });
			}

			// Assure OnvifCore if currently xiaofeng is used (only OnvifCore does Night mode)
			IOnvifLibraryWrapper wrapper = GetWrapperForDevice(device);
			if (wrapper.LibraryType == OnvifLibraryType.Unknown || wrapper.LibraryType == OnvifLibraryType.XiaoFengOnvif)
			{
				Logging.Debug($"[ONVIF Night Mode] Current wrapper {wrapper.LibraryType} doesn't support Night mode, trying OnvifCore");
				wrapper = this._onvifCoreWrapper;
			}

			// Retry trace: an exception on attempt 1 waits 200 ms, one on attempt 2 waits 400 ms,
			// and one on attempt 3 returns that exception. A false result with no exceptions moves
			// straight to the next attempt with no delay.
			const int maxRetries = 3;
			for (int attempt = 1; attempt <= maxRetries; attempt++)
			{
				try
				{
					budget.ThrowIfExpired();
					Seconds operationTimeout = budget.GetRemainingSeconds();
					FailableReturn<bool> result =
						await wrapper.SetNightModeAsync(device.DiscoveredDevice, device.DeviceCredentials, videoSourceToken, mode, operationTimeout);

					if (!result.HasNoExceptions && result.Exceptions.Any())
					{
						return new FailableReturn<bool>(false, result.Exceptions);
					}

					if (result.Data == true)
					{
						Logging.Info($"[ONVIF Night Mode] SetNightModeAsync successful: ip={device.DiscoveredDevice?.IPAddress}, mode={mode}");
						return new FailableReturn<bool>(true, new List<Exception>());
					}

				}
				catch (TimeoutException toEx)
				{
					Logging.Debug(toEx);
					// The caller gets a new TimeoutException naming the device address, and the
					// caught one is only logged.
					return new FailableReturn<bool>(false, new List<Exception> { new TimeoutException($"SetNightModeAsync timed out for {device.DiscoveredDevice?.IPAddress}") });
				}
				catch (Exception ex)
				{
					Logging.Debug(ex);
					Logging.Error($"[ONVIF Night Mode] Error during SetNightModeAsync attempt {attempt} for {device.DiscoveredDevice?.IPAddress}: {ex}");
					if (attempt == maxRetries)
					{
						Logging.Error($"[ONVIF Night Mode] All {maxRetries} attempts failed. Exception details: {ex}");
						return new FailableReturn<bool>(false, new List<Exception> { ex });
					}

					// The delay goes through the budget, so backoff time counts against the same
					// total as the calls.
					await budget.DelayAsync((Milliseconds)(200 * attempt));
				}
			}


			// Reached only when all three attempts returned false with no exceptions and did not
			// throw; the result is false with an empty exception list.
			return new FailableReturn<bool>(false, new List<Exception>());
		}

		/// <summary>
		/// Tries each wrapper in the device's execution order and returns the first usable token,
		/// or null. The device must be non-null, since its name is read before any check; both
		/// callers here test for null first. Library types with no entry in _wrappersByType are
		/// skipped.
		/// </summary>
		private async Task<string> GetVideoSourceTokenAsync(IDevice device, Seconds timeoutInSeconds)
		{
			string typeName = this.GetType().Name;
			Logging.Debug($"{typeName}.GetVideoSourceTokenAsync started - Device: {device.Name} (ID: {device.Identifier})");

			if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
			{
				Logging.Debug($"{typeName}.GetVideoSourceTokenAsync - Missing device info or credentials");
				Logging.Error($"[ONVIF Night Mode] Device information or credentials missing for {device.DiscoveredDevice?.IPAddress}");
				return null;
			}

			try
			{
				// This separate budget is sized by the caller's remaining time. If it expires
				// between wrappers, control reaches the outer catch and null is returned.
				TimeoutBudget budget = new TimeoutBudget(timeoutInSeconds);
				IReadOnlyList<OnvifLibraryType> executionOrder = GetWrapperExecutionOrderForDevice(device);
				foreach (OnvifLibraryType orderedLibraryType in executionOrder)
				{
					budget.ThrowIfExpired();
					if (!this._wrappersByType.TryGetValue(orderedLibraryType, out IOnvifLibraryWrapper? wrapper))
					{
						continue;
					}

					Logging.Debug($"{typeName}.GetVideoSourceTokenAsync - Probing {wrapper.LibraryType} wrapper");
					List<OnvifProfile> profiles;
					try
					{
						// Null profile data is treated like an empty list. A wrapper that throws
						// is skipped, so the next library type is tried.
						profiles = (await wrapper.GetProfilesAsync(device.DiscoveredDevice, device.DeviceCredentials, budget.GetRemainingSeconds())).Data?.ToList() ?? new List<OnvifProfile>();
					}
					catch (Exception probeEx)
					{
						Logging.Debug($"{typeName}.GetVideoSourceTokenAsync - {wrapper.LibraryType} wrapper failed: {probeEx.GetType().Name} - {probeEx}");
						continue;
					}
					if (profiles.Count == 0)
					{
						continue;
					}

					// Chercher un profil avec VideoSourceToken défini
					OnvifProfile? profile = profiles.FirstOrDefault(p => !string.IsNullOrWhiteSpace(p.VideoSourceToken))
						?? profiles.FirstOrDefault(p => !string.IsNullOrWhiteSpace(p.Token));

					// Profiles with a VideoSourceToken win over ones with only a profile Token.
					// For example, profile A (VideoSourceToken blank, Token "p1") and profile B
					// (VideoSourceToken "vs2") yield "vs2"; without B, "p1" is used. If no profile
					// has either token, the loop moves on to the next wrapper.
					if (profile != null)
					{
						string videoSourceToken = !string.IsNullOrWhiteSpace(profile.VideoSourceToken) ? profile.VideoSourceToken : profile.Token;
						Logging.Debug($"{typeName}.GetVideoSourceTokenAsync - Using profile: {profile.Name}, Token: {profile.Token}, VideoSourceToken: {profile.VideoSourceToken}");
						Logging.Info($"[ONVIF Night Mode] Using video source token: {videoSourceToken} for {device.DiscoveredDevice.IPAddress} via {wrapper.LibraryType}");
						return videoSourceToken;
					}
				}

				// Reached when every wrapper was missing, threw, or returned no profile with a
				// usable token.
				Logging.Debug($"{typeName}.GetVideoSourceTokenAsync - No profiles found");
				Logging.Error($"[ONVIF Night Mode] No media profiles found for {device.DiscoveredDevice.IPAddress}");
				return null;
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"{typeName}.GetVideoSourceTokenAsync - Exception: {ex.GetType().Name} - {ex}");
				Logging.Error($"[ONVIF Night Mode] Error getting video source token for {device.DiscoveredDevice.IPAddress}: {ex}");
				return null;
			}
		}

	}
}
