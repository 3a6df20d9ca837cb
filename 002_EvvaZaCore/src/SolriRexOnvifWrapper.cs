/*
 * Drives ONVIF cameras through the SolriRex client library and reports every outcome as a
 * FailableReturn carrying a fallback value and the exceptions collected. Each public operation
 * creates its own CustomQuickOnvifClient through CreateClient, connects, usually pauses, then
 * takes the Media, PTZ or Imaging endpoint address from the client's Capabilities and sends one or
 * a few requests. Waiting comes in three shapes: a background worker thread polled in 50 ms steps
 * that also watches CoreInitializer.HasBeenShutdown; a loop of up to three attempts against one
 * fixed deadline; and a TimeoutBudget object passed to each wait and pause. When
 * ShouldTryMedia2Fallback matches an error, profile and stream URI lookups retry through the
 * Media2 client, and profile, stream URI and PTZ move or stop calls can be handed to one shared
 * XiaoFengOnvifWrapper.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolriRex.Onvif;
using SolriRex.Onvif.Device;
using SolriRex.Onvif.PTZ;
using SolriRex.Onvif.Media;
using SolriRex.Onvif.Media2;
using Profile = SolriRex.Onvif.Media.Profile;
using MediaProfile = SolriRex.Onvif.Media2.MediaProfile;

namespace EvvaZa.Core
{
	/// <summary>
	/// SolriRex.Onvif implementation of IOnvifLibraryWrapper.
	/// </summary>
	public class SolriRexOnvifWrapper : IOnvifLibraryWrapper
	{
		/// <summary>
		/// Pause in milliseconds placed after connecting and between follow-up requests. In the
		/// deadline loops it is cut to the time left, so with 3000 ms remaining the pause is 3000
		/// ms and not 5000.
		/// </summary>
		private const int DELAY_BETWEEN_REQUESTS_MS = 5000;
		private const int MAX_RETRIES = 3;
		/// <summary>
		/// Wait in milliseconds before another attempt, also cut to the time left. Example: a 20 s
		/// deadline and a failure after 4 s give a 16000 ms wait; the next loop pass then finds the
		/// deadline passed and returns the overall-timeout error.
		/// </summary>
		private const int DELAY_BETWEEN_RETRIES_MS = 30000;

		/// <summary>
		/// Static, so every instance of this wrapper hands its fallback calls to the same
		/// XiaoFengOnvifWrapper object.
		/// </summary>
		private static readonly XiaoFengOnvifWrapper _xiaoFengFallback = new XiaoFengOnvifWrapper();
		public OnvifLibraryType LibraryType => OnvifLibraryType.SolriRexOnvif;

		/// <summary>
		/// Returns null instead of throwing when the address, the port or either credential is
		/// missing; callers turn null into an ArgumentException "Failed to create client". The
		/// caller owns the client it gets back and must dispose it.
		/// </summary>
		private CustomQuickOnvifClient? CreateClient(IDiscoveredDevice device, IDeviceCredentials credentials)
		{
			// A null device is caught by the null-conditional, so only the IP address and the port
			// need checking here.
			if (device?.IPAddress == null || device.Port == null)
			{
				Logging.Debug("SolriRexOnvifWrapper: Device IP or Port is null");
				return null;
			}

			// A username or password made only of whitespace counts as missing, the same as null
			// or empty.
			if (string.IsNullOrWhiteSpace(credentials?.Username) || string.IsNullOrWhiteSpace(credentials?.Password))
			{
				Logging.Debug("SolriRexOnvifWrapper: Invalid credentials");
				return null;
			}

			// The connection always uses plain http on the port reported by the discovered device.
			var options = new OnvifClientOptions
			{
				Scheme = "http",
				Host = device.IPAddress!.ToString(),
				Port = int.Parse(device.Port!.ToString()),
				UserName = credentials.Username!,
				Password = credentials.Password!
			};

			return new CustomQuickOnvifClient(options);
		}

		/// <summary>
		/// Decides whether an error justifies another protocol path: the Media2 client in the
		/// profile and stream URI lookups, and the XiaoFeng wrapper in the public methods. WCF
		/// ProtocolException and FaultException (including their subclasses) match by type.
		/// Anything else matches by text. Because ex.ToString() includes inner exceptions, an
		/// AggregateException from Task.Wait around an HTTP 400 error still matches on "(400)",
		/// even though its own type is neither WCF exception.
		/// </summary>
		private static bool ShouldTryMedia2Fallback(Exception ex)
		{
			if (ex is System.ServiceModel.ProtocolException || ex is System.ServiceModel.FaultException)
			{
				return true;
			}

			// The text includes the stack trace and all inner exceptions, so a match anywhere in
			// the chain counts; all four checks ignore case.
			string message = ex.ToString();
			return message.Contains("Bad Request", StringComparison.OrdinalIgnoreCase)
				|| message.Contains("(400)", StringComparison.OrdinalIgnoreCase)
				|| message.Contains("ActionNotSupported", StringComparison.OrdinalIgnoreCase)
				|| message.Contains("ver20/media/wsdl", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Turns Media profiles into OnvifProfile records. A null array gives an empty list. A
		/// missing nested configuration gives null width, height and frame rate, and an empty video
		/// source token, but the profile is still listed.
		/// </summary>
		private static List<OnvifProfile> MapMediaProfiles(Profile[]? profiles)
		{
			if (profiles == null)
			{
				return new List<OnvifProfile>();
			}

			// HasPtzConfiguration only reports whether the profile carries a PTZ configuration;
			// the PTZ service itself is checked separately by the move methods.
			return profiles.Select(profile => new OnvifProfile
			{
				Token = profile.token,
				VideoSourceToken = profile.VideoSourceConfiguration?.SourceToken ?? string.Empty,
				Name = profile.Name,
				Width = profile.VideoEncoderConfiguration?.Resolution?.Width,
				Height = profile.VideoEncoderConfiguration?.Resolution?.Height,
				FrameRateLimit = profile.VideoEncoderConfiguration?.RateControl?.FrameRateLimit,
				HasPtzConfiguration = profile.PTZConfiguration != null
			}).ToList();
		}

		/// <summary>
		/// Same mapping for Media2 profiles, where the settings sit under Configurations and the
		/// frame rate limit is a fractional number.
		/// </summary>
		private static List<OnvifProfile> MapMedia2Profiles(MediaProfile[]? profiles)
		{
			if (profiles == null)
			{
				return new List<OnvifProfile>();
			}

			return profiles.Select(profile =>
			{
				// Held in a local so the same nullable value is compared with zero and rounded.
				var frameRateLimit = profile.Configurations?.VideoEncoder?.RateControl?.FrameRateLimit;

				// A frame rate limit that is null, zero or negative becomes null. Otherwise it is
				// rounded with Math.Round's default to-even rule: 29.97 gives 30 and 12.5 gives
				// 12.
				return new OnvifProfile
				{
					Token = profile.token,
					VideoSourceToken = profile.Configurations?.VideoSource?.SourceToken ?? string.Empty,
					Name = profile.Name,
					Width = profile.Configurations?.VideoEncoder?.Resolution?.Width,
					Height = profile.Configurations?.VideoEncoder?.Resolution?.Height,
					FrameRateLimit = frameRateLimit > 0
						? (int)Math.Round(frameRateLimit.Value)
						: null,
					HasPtzConfiguration = profile.Configurations?.PTZ != null
				};
			}).ToList();
		}

		/// <summary>
		/// Fetches profiles from the endpoint at the Capabilities Media address, first with the
		/// Media client and then, if ShouldTryMedia2Fallback accepts the error, with a Media2
		/// client on the same address. Errors it does not accept propagate to GetProfilesAsync.
		/// Each of the two calls gets the full timeout passed in, so a failed first call plus the
		/// second can take up to twice that time.
		/// </summary>
		private static async Task<List<OnvifProfile>> GetProfilesWithMediaFallbackAsync(SolriRex.Onvif.OnvifClient client, TimeSpan timeout)
		{
			var mediaXAddr = client.Capabilities?.Media?.XAddr;
			// A missing Media address throws instead of returning an empty list. GetProfilesAsync
			// then treats it like any other error.
			if (string.IsNullOrWhiteSpace(mediaXAddr))
			{
				throw new InvalidOperationException("Media service not available");
			}

			try
			{
				var mediaClient = new MediaClient(client.ClientFactory, mediaXAddr!);
				// Media responds with whole profiles, which MapMediaProfiles flattens.
				var response = await mediaClient.GetProfilesAsync().WaitObservingAbandonedFaultsAsync(timeout);
				return MapMediaProfiles(response?.Profiles);
			}
			catch (Exception ex) when (ShouldTryMedia2Fallback(ex))
			{
				// The first error is only logged; if the Media2 call also fails, only that second
				// error reaches the caller.
				Logging.Debug(ex);
				var media2Client = new Media2Client(client.ClientFactory, mediaXAddr!);
				// A null token asks for every profile. The "All" type list asks the device to fill
				// in every configuration section, so that MapMedia2Profiles finds the video
				// source, encoder and PTZ parts.
				var response = await media2Client.GetProfilesAsync(null, new[] { "All" }).WaitObservingAbandonedFaultsAsync(timeout);
				return MapMedia2Profiles(response?.Profiles);
			}
		}

		/// <summary>
		/// Connects on a dedicated background thread and polls it, so a connect that never returns
		/// can be abandoned. The result is true only when the connect finishes without error and
		/// DeviceInformation is set. The method contains no await, so the whole wait runs
		/// synchronously on the caller's thread before the task is handed back.
		/// </summary>
		public async Task<FailableReturn<bool>> TestConnectionAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			// Written by the worker thread and read here only after the worker is known to have
			// ended.
			bool result = false;
			try
			{
				var timeout = timeoutInSeconds;

				// Not wrapped in using: the worker thread's finally block disposes it, including
				// after this method has given up on a timeout.
				var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				// Captured by the worker lambda; it holds the connect failure, usually an
				// AggregateException because the worker blocks with Wait.
				Exception? threadException = null;
				var thread = new System.Threading.Thread(() =>
				{
					try
					{
						// Blocking Wait is used because the work runs on a plain Thread and not in
						// async code.
						client.ConnectAsync().Wait();
						result = client.DeviceInformation != null;
					}
					catch (Exception ex)
					{
						Logging.Debug(ex);
						threadException = ex;
					}
					finally
					{
						// Runs on success, failure or interrupt, so the client is released even
						// when the caller has already returned.
						DisposeClientSafely(client, nameof(TestConnectionAsync));
					}
				})
				{
					IsBackground = true // So it doesn't prevent app shutdown
				};

				// Started before the shutdown check, so even an aborted call leaves a worker
				// running until its connect returns or is interrupted.
				thread.Start();

				// Check for shutdown before waiting
				if (CoreInitializer.HasBeenShutdown)
				{
					Logging.Info("[ONVIF SolriRex] TestConnectionAsync aborted: application shutting down");
					// Interrupt only takes effect once the worker is blocked in a wait, sleep or
					// join. The worker's catch then records the ThreadInterruptedException and its
					// finally disposes the client; this method has already returned by then.
					try { thread.Interrupt(); } catch (Exception ex) { Logging.Debug(ex); }
					exceptions.Add(new OperationCanceledException("Shutdown detected during TestConnectionAsync"));
					return new FailableReturn<bool>(false, exceptions);
				}

				// Use a polling approach with periodic shutdown checks
				// Check every 50ms for shutdown while waiting for the thread to complete
				var totalTimeout = TimeSpan.FromSeconds(timeout);
				// 50 ms keeps the reaction to shutdown short while the timeout wait is split into
				// many Join calls.
				var checkInterval = TimeSpan.FromMilliseconds(50);
				// Counts Join intervals, not measured clock time. A 10 s timeout allows at most
				// 200 Join calls of 50 ms each, plus whatever time the loop itself takes.
				var elapsed = TimeSpan.Zero;

				// The loop ends when the worker finishes, the interval count reaches the timeout,
				// or shutdown is flagged.
				while (elapsed < totalTimeout && !CoreInitializer.HasBeenShutdown)
				{
					// Join returns true as soon as the worker has ended; otherwise it returns
					// false after 50 ms.
					if (thread.Join(checkInterval))
					{
						// Thread completed
						break;
					}
					elapsed += checkInterval;
				}

				// Check if we exited due to shutdown
				if (CoreInitializer.HasBeenShutdown && thread.IsAlive)
				{
					// Checked together with IsAlive, so a worker that finished just as shutdown
					// began still has its result returned below.
					Logging.Info("[ONVIF SolriRex] TestConnectionAsync: shutdown detected during wait; stopping without further delay");
					try { thread.Interrupt(); } catch (Exception ex) { Logging.Debug(ex); }
					exceptions.Add(new OperationCanceledException("Shutdown detected during TestConnectionAsync"));
					return new FailableReturn<bool>(false, exceptions);
				}

				// Check if thread completed or timed out
				if (thread.IsAlive)
				{
					// Thread timed out
					Logging.Debug($"SolriRexOnvifWrapper.TestConnectionAsync: Operation canceled due to timeout of {timeout}s");
					// The worker keeps running after this point until its connect returns; its
					// finally block still disposes the client.
					try { thread.Interrupt(); } catch (Exception ex) { Logging.Debug(ex); }
					exceptions.Add(new TimeoutException($"Operation canceled due to timeout of {timeout}s"));
					return new FailableReturn<bool>(false, exceptions);
				}
				else
				{
					// Thread completed
					if (threadException != null)
					{
						// The worker finished but recorded an exception, which becomes the only
						// entry in the list.
						Logging.Debug($"SolriRexOnvifWrapper.TestConnectionAsync failed: {threadException}");
						exceptions.Add(threadException);
						return new FailableReturn<bool>(false, exceptions);
					}
					else
					{
						// Can be false with an empty exceptions list: the connect succeeded but
						// the client has no DeviceInformation.
						return new FailableReturn<bool>(result, new List<Exception>());
					}
				}
			}
			catch (TimeoutException tEx)
			{
				// Catches timeouts raised on this thread; a timeout inside the worker is already
				// captured as threadException.
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				// Covers errors from CreateClient, such as an unparseable port, and from creating
				// or starting the thread.
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.TestConnectionAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Up to three attempts against one deadline fixed at the start. An attempt is repeated
		/// only when the error text mentions unauthorized, authentication or Digest; any other
		/// error ends the method at once. After a successful connect the method pauses up to
		/// DELAY_BETWEEN_REQUESTS_MS, then copies five fields from the client's DeviceInformation.
		/// </summary>
		public async Task<FailableReturn<OnvifDeviceInfo?>> GetDeviceInformationAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			var timeout = timeoutInSeconds;
			// Every attempt, pause and retry wait is measured against this single deadline, so the
			// total time stays close to the requested timeout.
			var overallDeadline = DateTime.UtcNow.AddSeconds(timeout);

			const int MAX_ATTEMPTS = 3;
			int attempt = 1;
			while (attempt <= MAX_ATTEMPTS)
			{
				// Check if overall timeout has been exceeded before starting attempt
				if (DateTime.UtcNow >= overallDeadline)
				{
					// Hit at the top of a later attempt when the retry wait used up all remaining
					// time.
					var timeoutMessage = $"Overall timeout of {timeout}s exceeded";
					Logging.Debug($"SolriRexOnvifWrapper.GetDeviceInformationAsync: {timeoutMessage}");
					exceptions.Add(new TimeoutException(timeoutMessage));
					return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
				}

				try
				{
					// The using declaration belongs to the try block, so the client is disposed
					// before the catch runs and before any retry wait starts.
					using var client = CreateClient(device, credentials);

					if (client == null)
					{
						exceptions.Add(new ArgumentException("Failed to create client"));
						return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
					}

					// Calculate remaining time for this attempt, but don't exceed the overall timeout
					var remainingForAttempt = (overallDeadline - DateTime.UtcNow).TotalSeconds;
					// Guards the short gap between the deadline check above and this point, so the
					// Math.Min below never gets a negative value.
					if (remainingForAttempt <= 0)
					{
						var timeoutMessage = $"Timeout exceeded before attempt {attempt}";
						Logging.Debug($"SolriRexOnvifWrapper.GetDeviceInformationAsync: {timeoutMessage}");
						exceptions.Add(new TimeoutException(timeoutMessage));
						return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
					}

					// Use the smaller of remaining time for attempt or remaining overall time
					var timeoutForThisAttempt = TimeSpan.FromSeconds(Math.Min(remainingForAttempt, timeout.Value));

					// The connect may use only what is left of the deadline. A failure here goes
					// to the catch below and leads to another attempt only if its text contains
					// one of the authentication words.
					await client.ConnectAsync().WaitObservingAbandonedFaultsAsync(timeoutForThisAttempt);

					// Calculate remaining time before the delay, ensuring we don't exceed overall timeout
					var remainingMs = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;
					// A connect that used up the whole deadline is reported as a timeout, even
					// though it succeeded.
					if (remainingMs <= 0)
					{
						exceptions.Add(new TimeoutException("Timeout exceeded while waiting between ONVIF requests"));
						return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
					}

					// Use the smaller of specified delay duration or remaining time
					var delayDuration = Math.Min(DELAY_BETWEEN_REQUESTS_MS, remainingMs);
					if (delayDuration > 0)
					{
						await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
					}

					// DeviceInformation is read from the client after the pause; no further
					// request is sent for it.
					if (client.DeviceInformation != null)
					{
						// Only these five fields are copied; the rest of the library's device
						// information object is dropped.
						return new FailableReturn<OnvifDeviceInfo?>(new OnvifDeviceInfo
						{
							Manufacturer = client.DeviceInformation.Manufacturer,
							Model = client.DeviceInformation.Model,
							FirmwareVersion = client.DeviceInformation.FirmwareVersion,
							SerialNumber = client.DeviceInformation.SerialNumber,
							HardwareId = client.DeviceInformation.HardwareId
						}, new List<Exception>());
					}
					else
					{
						// Null data returned with the list as it stands. Retried authentication
						// errors are only logged, never added, so this list can be empty.
						return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
					}
				}
				catch (Exception ex)
				{
					Logging.Debug(ex);
					// Matching runs over ToString(), so an inner exception or the stack trace can
					// also trigger a retry; the comparison ignores case.
					var exText = ex.ToString();
					// On the third attempt attempt < MAX_ATTEMPTS is false, so even an
					// authentication error falls to the final-failure branch.
					if ((exText.Contains("unauthorized", StringComparison.OrdinalIgnoreCase) ||
					    exText.Contains("authentication", StringComparison.OrdinalIgnoreCase) ||
					    exText.Contains("Digest", StringComparison.OrdinalIgnoreCase)) &&
					    attempt < MAX_ATTEMPTS)
					{
						// Measured after the failed attempt, so the retry wait shrinks as the
						// deadline nears.
						var remainingForRetry = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;
						if (remainingForRetry <= 0)
						{
							var timeoutMessage = $"No time left for retry after attempt {attempt}";
							Logging.Debug($"SolriRexOnvifWrapper.GetDeviceInformationAsync: {timeoutMessage}");
							exceptions.Add(new TimeoutException(timeoutMessage));
							return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
						}

						// Use the smaller of specified delay duration or remaining time
						var delayDuration = Math.Min(DELAY_BETWEEN_RETRIES_MS, remainingForRetry);

						// remainingForRetry is positive here, so the wait is never zero; control
						// then reaches attempt++ and the loop starts over.
						if (delayDuration > 0)
						{
							Logging.Warning($"SolriRexOnvifWrapper.GetDeviceInformationAsync: Authentication error on attempt {attempt}/{MAX_ATTEMPTS} for slow camera, waiting {delayDuration}ms before retry: {exText}");
							await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
							// Continue to next iteration of while loop syncronously
						}
					}
					else
					{
						// The final error is the only exception added; earlier retried errors
						// appear only in the log.
						Logging.Debug($"SolriRexOnvifWrapper.GetDeviceInformationAsync failed after {attempt} attempts: {exText}");
						exceptions.Add(ex);
						return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
					}
				}

				attempt++;
			}
			return new FailableReturn<OnvifDeviceInfo?>(null, exceptions);
		}

		/// <summary>
		/// Same deadline loop as GetDeviceInformationAsync, followed by a profile fetch through
		/// GetProfilesWithMediaFallbackAsync. A TimeoutException ends the method without another
		/// attempt. Authentication-like errors get up to three attempts. Other errors that
		/// ShouldTryMedia2Fallback accepts are handed to the XiaoFeng wrapper, whose answer is used
		/// if it has any profiles.
		/// </summary>
		public async Task<FailableReturn<IEnumerable<OnvifProfile>>> GetProfilesAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			var timeout = timeoutInSeconds;
			var overallDeadline = DateTime.UtcNow.AddSeconds(timeout);

			const int MAX_ATTEMPTS = 3;

			int attempt = 1;

			while (attempt <= MAX_ATTEMPTS)
			{
				if (DateTime.UtcNow >= overallDeadline)
				{
					exceptions.Add(new TimeoutException($"Overall timeout of {timeout}s exceeded"));
					return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
				}

				try
				{
					// Disposed when the try block is left, including when the profile call throws,
					// before the catch runs.
					using var client = CreateClient(device, credentials);

					if (client == null)
					{
						exceptions.Add(new ArgumentException("Failed to create client"));
						return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
					}

					var remainingForAttempt = (overallDeadline - DateTime.UtcNow).TotalSeconds;

					if (remainingForAttempt <= 0)
					{
						exceptions.Add(new TimeoutException($"Timeout exceeded before attempt {attempt}"));
						return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
					}

					var timeoutForThisAttempt = TimeSpan.FromSeconds(Math.Min(remainingForAttempt, timeout.Value));

					// Failures from this wait follow the same routes as profile fetch failures:
					// TimeoutException, authentication retry or fallback.
					await client.ConnectAsync().WaitObservingAbandonedFaultsAsync(timeoutForThisAttempt);

					var remainingMs = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;

					// A connect that consumed the whole deadline ends the method here, before any
					// pause.
					if (remainingMs <= 0)
					{
						exceptions.Add(new TimeoutException($"Timeout exceeded before attempt {attempt}"));
						return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
					}

					// Cut to the remaining time, so the pause never moves past the deadline.
					var delayDuration = Math.Min(DELAY_BETWEEN_REQUESTS_MS, remainingMs);

					if (delayDuration > 0)
					{
						await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
					}

					// Measured again because the pause just used part of the deadline.
					remainingForAttempt = (overallDeadline - DateTime.UtcNow).TotalSeconds;

					if (remainingForAttempt <= 0)
					{
						exceptions.Add(new TimeoutException("Timeout exceeded before GetProfiles call"));
						return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
					}

					// Example: 20 s timeout, a 6 s connect and a 5 s pause leave 9 s for this
					// call; GetProfilesWithMediaFallbackAsync gives that same 9 s to a Media2
					// retry as well.
					timeoutForThisAttempt = TimeSpan.FromSeconds(Math.Min(remainingForAttempt, timeout.Value));

					return new FailableReturn<IEnumerable<OnvifProfile>>(
						await GetProfilesWithMediaFallbackAsync(client, timeoutForThisAttempt),
						exceptions);
				}
				catch (TimeoutException tEx)
				{
					// Any TimeoutException, from the connect or either profile call, ends the
					// method with no retry and no XiaoFeng fallback.
					Logging.Debug(tEx);
					exceptions.Add(tEx);
					return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
				}
				catch (Exception ex)
				{
					Logging.Debug(ex);
					var exText = ex.ToString();
					// Same authentication check as in GetDeviceInformationAsync; on attempts 1 and
					// 2 it leads to a wait and another pass of the loop.
					if ((exText.Contains("unauthorized", StringComparison.OrdinalIgnoreCase) ||
					    exText.Contains("authentication", StringComparison.OrdinalIgnoreCase) ||
					    exText.Contains("Digest", StringComparison.OrdinalIgnoreCase)) &&
					    attempt < MAX_ATTEMPTS)
					{
						var remainingForRetry = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;

						if (remainingForRetry <= 0)
						{
							exceptions.Add(new TimeoutException($"No time left for retry after attempt {attempt}"));
							return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
						}

						var delayDuration = Math.Min(DELAY_BETWEEN_RETRIES_MS, remainingForRetry);

						if (delayDuration > 0)
						{
							Logging.Warning($"SolriRexOnvifWrapper.GetProfilesAsync: Authentication error on attempt {attempt}/{MAX_ATTEMPTS} for slow camera, waiting {delayDuration}ms before retry: {exText}");
							await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
						}
					}
					else
					{
						// Reached by non-authentication errors on any attempt and by any error on
						// the third. Only errors ShouldTryMedia2Fallback accepts are passed to the
						// other library.
						if (ShouldTryMedia2Fallback(ex))
						{
							// Receives the original timeout and not the time left, so this call
							// can run past the deadline set above.
							var xiaoFengResult = await _xiaoFengFallback.GetProfilesAsync(device, credentials, timeoutInSeconds);
							// An empty profile list counts as failure, and the XiaoFeng exceptions
							// are merged ahead of this method's own error.
							if (xiaoFengResult.Data.Any())
							{
								return xiaoFengResult;
							}

							exceptions.AddRange(xiaoFengResult.Exceptions);
						}

						Logging.Debug($"SolriRexOnvifWrapper.GetProfilesAsync failed after {attempt} attempts: {exText}");
						// The exception that ended the loop goes last, after any fallback
						// exceptions.
						exceptions.Add(ex);
						return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
					}
				}
				attempt++;
			}
			return new FailableReturn<IEnumerable<OnvifProfile>>(Enumerable.Empty<OnvifProfile>(), exceptions);
		}

		/// <summary>
		/// Looks up an RTSP URI for one profile, doing each attempt's requests on a background
		/// thread that the caller polls against the time left. Unlike the other deadline loops,
		/// timeouts and non-authentication errors also get further attempts, with a wait of up to
		/// DELAY_BETWEEN_RETRIES_MS between them. Errors ShouldTryMedia2Fallback accepts try the
		/// XiaoFeng wrapper first, on every attempt where they occur. Only the last attempt's
		/// error, any fallback exceptions and timeout markers end up in the returned list.
		/// </summary>
		public async Task<FailableReturn<string?>> GetStreamUriAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();

			// Checked before any connection, since a profile token is required to ask for a URI.
			if (string.IsNullOrWhiteSpace(profileToken))
			{
				Logging.Debug("SolriRexOnvifWrapper.GetStreamUriAsync: ProfileToken (" + profileToken + ") is null or empty");
				exceptions.Add(new ArgumentException("ProfileToken is null or empty"));
				return new FailableReturn<string?>(null, exceptions);
			}

			var timeout = timeoutInSeconds;
			// One deadline covers all attempts, retry waits and polling.
			var overallDeadline = DateTime.UtcNow.AddSeconds(timeout);

			const int MAX_ATTEMPTS = 3;
			int attempt = 1;
			while (attempt <= MAX_ATTEMPTS)
			{
				// Check if overall timeout has been exceeded before starting attempt
				if (DateTime.UtcNow >= overallDeadline)
				{
					var timeoutMessage = $"Overall timeout of {timeout}s exceeded";
					Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync: {timeoutMessage}");
					exceptions.Add(new TimeoutException(timeoutMessage));
					return new FailableReturn<string?>(null, exceptions);
				}

				try
				{
					// Not in a using: the worker thread's finally block disposes it, because the
					// thread can outlive this attempt.
					var client = CreateClient(device, credentials);

					if (client == null)
					{
						exceptions.Add(new ArgumentException("Failed to create client"));
						return new FailableReturn<string?>(null, exceptions);
					}

					// Declared inside the loop body, so each attempt's lambda captures its own
					// variables; a late worker from a timed-out attempt cannot overwrite the next
					// attempt's result.
					string? result = null;
					Exception? threadException = null;

					// Calculate remaining time for this attempt, but don't exceed the overall timeout
					var remainingForAttempt = (overallDeadline - DateTime.UtcNow).TotalSeconds;
					// Guards the gap between the deadline check at the top of the loop and this
					// point.
					if (remainingForAttempt <= 0)
					{
						var timeoutMessage = $"Timeout exceeded before attempt {attempt}";
						Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync: {timeoutMessage}");
						exceptions.Add(new TimeoutException(timeoutMessage));
						return new FailableReturn<string?>(null, exceptions);
					}

					// Use the smaller of remaining time for attempt or remaining overall time
					var timeoutForThisAttempt = TimeSpan.FromSeconds(Math.Min(remainingForAttempt, timeout.Value));

					// The worker sleeps a fixed 10 s in total before requesting the URI. An
					// attempt given less time than that ends in the timeout branch, unless the
					// connect fails or the Media address is missing first.
					var thread = new System.Threading.Thread(() =>
					{
						try
						{
							// Blocking Wait wraps failures in AggregateException, so the retry and
							// fallback checks below depend on text matching.
							client.ConnectAsync().Wait();

							// Delay between requests to avoid rate limits - especially important after authentication
							Thread.Sleep(DELAY_BETWEEN_REQUESTS_MS);

							// Returning from the lambda still runs the finally block, so the
							// client is disposed.
							if (client.Capabilities?.Media?.XAddr == null)
							{
								threadException = new InvalidOperationException("Media service not available");
								return;
							}

							var mediaXAddr = client.Capabilities.Media.XAddr;
							
							// A second fixed pause, taken before building the stream request.
							Thread.Sleep(DELAY_BETWEEN_REQUESTS_MS);
							// Media asks for an RTP unicast stream carried over RTSP.
							var streamSetup = new StreamSetup
							{
								Stream = StreamType.RTPUnicast,
								Transport = new Transport
								{
									Protocol = TransportProtocol.RTSP
								}
							};

							try
							{
								// The Media client is built on the address from Capabilities, the
								// same one the Media2 fallback below uses.
								var getStreamUriTask = new MediaClient(client.ClientFactory, mediaXAddr).GetStreamUriAsync(streamSetup, profileToken);
							getStreamUriTask.Wait();
							result = getStreamUriTask.Result?.Uri;

							}
							catch (Exception ex) when (ShouldTryMedia2Fallback(ex))
							{
								Logging.Debug(ex);
								// Media2 takes the transport as the string "RTSP" instead of a
								// StreamSetup.
								var getStreamUriTask = new Media2Client(client.ClientFactory, mediaXAddr).GetStreamUriAsync("RTSP", profileToken);
								getStreamUriTask.Wait();
								result = getStreamUriTask.Result?.Uri;
							}
						}
						catch (Exception ex)
						{
							Logging.Debug(ex);
							threadException = ex;
						}
						finally
						{
							DisposeClientSafely(client, nameof(GetStreamUriAsync));
						}
					})
					{
						IsBackground = true
					};

					thread.Start();

					// Use a polling approach with periodic shutdown checks
					var totalTimeout = timeoutForThisAttempt;
					var checkInterval = TimeSpan.FromMilliseconds(50);
					var elapsed = TimeSpan.Zero;

					// Polls in 50 ms Join steps so a shutdown is noticed quickly; the step count,
					// not measured clock time, decides the timeout.
					while (elapsed < totalTimeout && !CoreInitializer.HasBeenShutdown)
					{
						if (thread.Join(checkInterval))
						{
							// Thread completed
							break;
						}
						elapsed += checkInterval;
					}

					// Shutdown returns at once with no further attempt; the worker is left to
					// finish and dispose the client.
					if (CoreInitializer.HasBeenShutdown && thread.IsAlive)
					{
						Logging.Info("[ONVIF SolriRex] GetStreamUriAsync: shutdown detected during wait; stopping without further delay");
						try
						{
							thread.Interrupt();
						}
						catch (Exception ex) { Logging.Debug(ex); }
						exceptions.Add(new OperationCanceledException("Shutdown detected during GetStreamUriAsync"));
						return new FailableReturn<string?>(null, exceptions);
					}

					// A worker still running means the attempt timed out. Attempts 1 and 2 wait
					// and retry without recording an exception; the third records a
					// TimeoutException.
					if (thread.IsAlive)
					{
						Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync: Operation canceled due to timeout on attempt {attempt}");
						// The abandoned worker keeps its own captured variables, so the next
						// attempt starts clean.
						try { thread.Interrupt(); } catch (Exception ex) { Logging.Debug(ex); }
						if (attempt < MAX_ATTEMPTS)
						{
							// Calculate remaining time before the delay, ensuring we don't exceed overall timeout
							var remainingMs = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;
							if (remainingMs <= 0)
							{
								exceptions.Add(new TimeoutException($"No time left for retry after attempt {attempt}"));
								return new FailableReturn<string?>(null, exceptions);
							}

							// Use the smaller of specified delay duration or remaining time
							var delayDuration = Math.Min(DELAY_BETWEEN_RETRIES_MS, remainingMs);
							// Positive whenever reached, since remainingMs was just checked above
							// zero.
							if (delayDuration > 0)
							{
								Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync: Waiting {delayDuration}ms before retry attempt {attempt + 1}");
								await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
							}
						}
						else
						{
							exceptions.Add(new TimeoutException($"Timeout on attempt {attempt}/{MAX_ATTEMPTS}"));
							return new FailableReturn<string?>(null, exceptions);
						}
					}
					else
					{
						// The worker ended; threadException decides between an error path and
						// returning the URI.
						if (threadException != null)
						{
							var threadExceptionText = threadException.ToString();
							// Same authentication words as the other methods; on attempts 1 and 2
							// the method waits and loops without recording the error.
							if ((threadExceptionText.Contains("unauthorized", StringComparison.OrdinalIgnoreCase) ||
							    threadExceptionText.Contains("authentication", StringComparison.OrdinalIgnoreCase) ||
							    threadExceptionText.Contains("Digest", StringComparison.OrdinalIgnoreCase)) &&
							    attempt < MAX_ATTEMPTS)
							{
							// Measured after the worker ended, so earlier waiting already counts
							// against it.
							var remainingForRetry = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;
							if (remainingForRetry <= 0)
							{
								var timeoutMessage = $"No time left for retry after attempt {attempt}";
								Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync: {timeoutMessage}");
								exceptions.Add(new TimeoutException(timeoutMessage));
								return new FailableReturn<string?>(null, exceptions);
							}

							// Use the smaller of specified delay duration or remaining time
							var delayDuration = Math.Min(DELAY_BETWEEN_RETRIES_MS, remainingForRetry);
							if (delayDuration > 0)
							{
								Logging.Warning($"SolriRexOnvifWrapper.GetStreamUriAsync: Authentication error on attempt {attempt}/{MAX_ATTEMPTS} for slow camera, waiting {delayDuration}ms before retry: {threadExceptionText}");
								await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
							}
						}
						else
						{
							// Any non-authentication error, or an authentication error on the last
							// attempt, can go to the XiaoFeng wrapper if ShouldTryMedia2Fallback
							// accepts it.
							if (ShouldTryMedia2Fallback(threadException))
							{
								// Receives the full original timeout, not the time left on this
								// deadline.
								var xiaoFengResult = await _xiaoFengFallback.GetStreamUriAsync(device, credentials, profileToken, timeoutInSeconds);
								// A blank or whitespace URI from the fallback counts as failure.
								if (!string.IsNullOrWhiteSpace(xiaoFengResult.Data))
								{
									return xiaoFengResult;
								}

								// Fallback exceptions pile up across attempts even when another
								// attempt follows.
								exceptions.AddRange(xiaoFengResult.Exceptions);
							}

							Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync failed on attempt {attempt}: {threadExceptionText}");
							// If this is not the last attempt, give the camera some time before retrying
							if (attempt < MAX_ATTEMPTS)
							{
								// Time left decides between a shortened wait and a timeout result.
								var remainingMs = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;
								if (remainingMs > 0)
								{
									// Use the smaller of specified delay duration or remaining time
									var delayDuration = Math.Min(DELAY_BETWEEN_RETRIES_MS, remainingMs);
									if (delayDuration > 0)
									{
										Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync: Waiting {delayDuration}ms before retry attempt {attempt + 1}");
										await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
									}
								}
								else
								{
									exceptions.Add(new TimeoutException($"No time left for retry after attempt {attempt}"));
									return new FailableReturn<string?>(null, exceptions);
								}
							}
							else
							{
								// Only the final attempt's worker exception is recorded; earlier
								// ones appear only in the log.
								exceptions.Add(threadException);
								return new FailableReturn<string?>(null, exceptions);
							}
							}
						}
						else
						{
							// No thread exception, return result
							return new FailableReturn<string?>(result, new List<Exception>());
						}
					}
				}
				catch (Exception ex)
				{
					// Catches errors on this thread, such as a port parse failure in CreateClient.
					// Unlike worker errors, each of these is recorded and then retried while
					// attempts and time remain.
					Logging.Debug(ex);
					Logging.Debug($"SolriRexOnvifWrapper.GetStreamUriAsync failed on attempt {attempt}: {ex}");
					exceptions.Add(ex);
					// If this is not the last attempt, give the camera some time before retrying
					if (attempt < MAX_ATTEMPTS)
					{
						var remainingMs = (overallDeadline - DateTime.UtcNow).TotalMilliseconds;
						if (remainingMs > 0)
						{
							// Use the smaller of specified delay duration or remaining time
							var delayDuration = Math.Min(DELAY_BETWEEN_RETRIES_MS, remainingMs);
							if (delayDuration > 0)
							{
								await Task.Delay(TimeSpan.FromMilliseconds(delayDuration));
							}
						}
						else
						{
							exceptions.Add(new TimeoutException($"No time left for retry after attempt {attempt}"));
							return new FailableReturn<string?>(null, exceptions);
						}
					}
					else
					{
						// The last attempt returns every exception recorded along the way.
						return new FailableReturn<string?>(null, exceptions);
					}
				}

				// Reached after a timeout, retry wait or error on attempts 1 and 2.
				attempt++;
			}
			return new FailableReturn<string?>(null, exceptions);
		}

		/// <summary>
		/// Starts a continuous pan, tilt or zoom from a background worker, polled like
		/// TestConnectionAsync, with one attempt. The move is sent with no timeout argument, so
		/// under ONVIF's ContinuousMove rules the camera keeps moving until a Stop request. Errors
		/// ShouldTryMedia2Fallback accepts, from the worker or from this thread, are retried
		/// through the XiaoFeng wrapper.
		/// </summary>
		public async Task<FailableReturn<bool>> ContinuousMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, PtzDirection direction, float speed, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			bool result = false;
			Exception? threadException = null;
			try
			{
				var timeout = timeoutInSeconds;
				// The worker disposes this client in its finally block, so no using here.
				var client = CreateClient(device, credentials);
				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var thread = new System.Threading.Thread(() =>
				{
					try
					{
						client.ConnectAsync().Wait();
						// Fixed 3 s pause after connecting, on top of the connect time, all inside
						// the caller's timeout.
						System.Threading.Thread.Sleep(3000);

						if (client.Capabilities?.PTZ?.XAddr == null)
						{
							threadException = new InvalidOperationException("PTZ service not available");
							return;
						}

						var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);
						// Only the axis set in the switch below is sent. ZoomIn leaves PanTilt
						// null, and a direction not listed leaves both axes null.
						var velocity = new PTZSpeed();

						// Positive y is up, positive x is right, negative zoom is out. Example:
						// UpLeft at speed 0.5 gives x = -0.5, y = 0.5.
						switch (direction)
						{
							case PtzDirection.Up:
								velocity.PanTilt = new Vector2D { x = 0, y = speed };
								break;
							case PtzDirection.Down:
								velocity.PanTilt = new Vector2D { x = 0, y = -speed };
								break;
							case PtzDirection.Left:
								velocity.PanTilt = new Vector2D { x = -speed, y = 0 };
								break;
							case PtzDirection.Right:
								velocity.PanTilt = new Vector2D { x = speed, y = 0 };
								break;
							case PtzDirection.UpLeft:
								velocity.PanTilt = new Vector2D { x = -speed, y = speed };
								break;
							case PtzDirection.UpRight:
								velocity.PanTilt = new Vector2D { x = speed, y = speed };
								break;
							case PtzDirection.DownLeft:
								velocity.PanTilt = new Vector2D { x = -speed, y = -speed };
								break;
							case PtzDirection.DownRight:
								velocity.PanTilt = new Vector2D { x = speed, y = -speed };
								break;
							case PtzDirection.ZoomIn:
								velocity.Zoom = new Vector1D { x = speed };
								break;
							case PtzDirection.ZoomOut:
								velocity.Zoom = new Vector1D { x = -speed };
								break;
						}

						// The null third argument sends no move timeout, so the camera is not
						// asked to stop by itself.
						var continuousMoveTask = ptzClient.QuickOnvif_ContinuousMoveAsync(profileToken, velocity, null);
						continuousMoveTask.Wait();
						// Set only after the move request completes without throwing.
						result = true;
					}
					catch (Exception ex) { Logging.Debug(ex); threadException = ex; }
					finally
					{
						DisposeClientSafely(client, nameof(ContinuousMoveAsync));
					}
				})
				{
					IsBackground = true
				};

				thread.Start();

				// Check for shutdown before waiting
				if (CoreInitializer.HasBeenShutdown)
				{
					Logging.Info("[ONVIF SolriRex] ContinuousMoveAsync aborted: application shutting down");
					try { thread.Interrupt(); } catch (Exception ex) { Logging.Debug(ex); }
					exceptions.Add(new OperationCanceledException("Shutdown detected during ContinuousMoveAsync"));
					return new FailableReturn<bool>(false, exceptions);
				}

				// Use a polling approach with periodic shutdown checks
				var totalTimeout = TimeSpan.FromSeconds(timeout);
				var checkInterval = TimeSpan.FromMilliseconds(50);
				var elapsed = TimeSpan.Zero;

				while (elapsed < totalTimeout && !CoreInitializer.HasBeenShutdown)
				{
					if (thread.Join(checkInterval))
					{
						// Thread completed
						break;
					}
					elapsed += checkInterval;
				}

				// Check if we exited due to shutdown
				if (CoreInitializer.HasBeenShutdown && thread.IsAlive)
				{
					Logging.Info("[ONVIF SolriRex] ContinuousMoveAsync: shutdown detected during wait; stopping without further delay");
					try { thread.Interrupt(); } catch (Exception ex) { Logging.Debug(ex); }
					exceptions.Add(new OperationCanceledException("Shutdown detected during ContinuousMoveAsync"));
					return new FailableReturn<bool>(false, exceptions);
				}

				// Timed out; the worker keeps running and may still send the move after this
				// method has returned false.
				if (thread.IsAlive)
				{
					Logging.Debug($"SolriRexOnvifWrapper.ContinuousMoveAsync: Operation canceled due to timeout of {timeout}s");
					try { thread.Interrupt(); } catch (Exception ex) { Logging.Debug(ex); }
					exceptions.Add(new TimeoutException($"Operation canceled due to timeout of {timeout}s"));
					return new FailableReturn<bool>(false, exceptions);
				}
				else
				{
					if (threadException != null)
					{
						// Worker errors are usually AggregateExceptions from Wait, so this check
						// usually relies on its text matching.
						if (ShouldTryMedia2Fallback(threadException))
						{
							// The fallback gets the full original timeout and the same direction
							// and speed.
							var xiaoFengResult = await _xiaoFengFallback.ContinuousMoveAsync(device, credentials, profileToken, direction, speed, timeoutInSeconds);
							// Data true is its success value; false keeps this method's error path
							// and merges the fallback's exceptions.
							if (xiaoFengResult.Data)
							{
								return xiaoFengResult;
							}

							exceptions.AddRange(xiaoFengResult.Exceptions);
						}

						Logging.Debug($"SolriRexOnvifWrapper.ContinuousMoveAsync failed: {threadException}");
						exceptions.Add(threadException);
						return new FailableReturn<bool>(false, exceptions);
					}
					else
					{
						// result is true here, because the worker sets it right after the move
						// completes.
						return new FailableReturn<bool>(result, new List<Exception>());
					}
				}
			}
			catch (TimeoutException tEx)
			{ Logging.Debug(tEx); exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions); }
			catch (Exception ex)
			{
				Logging.Debug(ex);

				// Errors raised on this thread, such as from CreateClient, get the same fallback
				// chance as worker errors.
				if (ShouldTryMedia2Fallback(ex))
				{
					var xiaoFengResult = await _xiaoFengFallback.ContinuousMoveAsync(device, credentials, profileToken, direction, speed, timeoutInSeconds);
					if (xiaoFengResult.Data)
					{
						return xiaoFengResult;
					}

					exceptions.AddRange(xiaoFengResult.Exceptions);
				}

				Logging.Debug($"SolriRexOnvifWrapper.ContinuousMoveAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Moves pan, tilt and optionally zoom by the given offsets, awaiting each step through one
		/// TimeoutBudget instead of a worker thread. A NaN zoom leaves zoom out of both the offset
		/// and the speed. One speed value is used for every axis.
		/// </summary>
		public async Task<FailableReturn<bool>> RelativeMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, float speed, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				// Disposed when the method leaves the try block, before any fallback call runs.
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				// The same budget instance is passed to the connect wait, the 3 s pause and the
				// move call.
				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				// Checked after the pause, since Capabilities is filled in by the connect.
				if (client.Capabilities?.PTZ?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.RelativeMoveAsync: PTZ service not available");
					exceptions.Add(new InvalidOperationException("PTZ service not available"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);

				// NaN serves as the "leave zoom alone" marker, because a float parameter has no
				// null.
				var includeZoom = !float.IsNaN(zoom);

				// Create proper Vector2D for pan/tilt as separate properties
				var translation = new PTZVector
				{
					PanTilt = new Vector2D { x = pan, y = tilt },
					Zoom = includeZoom ? new Vector1D { x = zoom } : null
				};

				// Example: speed 0.3 gives PanTilt (0.3, 0.3) and, when zoom is included, Zoom
				// 0.3.
				var speedVector = new PTZSpeed
				{
					PanTilt = new Vector2D { x = speed, y = speed },
					Zoom = includeZoom ? new Vector1D { x = speed } : null
				};

				await ptzClient.QuickOnvif_RelativeMoveAsync(profileToken, translation, speedVector)
					.WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx);
				return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);

				if (ShouldTryMedia2Fallback(ex))
				{
					// The fallback takes a plain float, so NaN is sent as 0f, a zero zoom offset.
					var xiaoFengResult = await _xiaoFengFallback.RelativeMoveAsync(
						device,
						credentials,
						profileToken,
						pan,
						tilt,
						float.IsNaN(zoom) ? 0f : zoom,
						speed,
						timeoutInSeconds);
					if (xiaoFengResult.Data)
					{
						return xiaoFengResult;
					}

					exceptions.AddRange(xiaoFengResult.Exceptions);
				}

				Logging.Debug($"SolriRexOnvifWrapper.RelativeMoveAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Moves to an absolute pan, tilt and optional zoom position at fixed speed 1.0 on every
		/// axis, with the same budget, connect and fallback pattern as RelativeMoveAsync.
		/// </summary>
		public async Task<FailableReturn<bool>> AbsoluteMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, float pan, float tilt, float zoom, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.PTZ?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.AbsoluteMoveAsync: PTZ service not available");
					exceptions.Add(new InvalidOperationException("PTZ service not available"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);

				// NaN zoom leaves the zoom position and zoom speed out of the request.
				var includeZoom = !float.IsNaN(zoom);

				// Create proper Vector2D for pan/tilt as separate properties
				var position = new PTZVector
				{
					PanTilt = new Vector2D { x = pan, y = tilt },
					Zoom = includeZoom ? new Vector1D { x = zoom } : null
				};

				// Speed is fixed at 1.0 on every axis included; this method takes no speed
				// parameter.
				var speedVector = new PTZSpeed
				{
					PanTilt = new Vector2D { x = 1.0f, y = 1.0f },
					Zoom = includeZoom ? new Vector1D { x = 1.0f } : null
				};

				await ptzClient.QuickOnvif_AbsoluteMoveAsync(profileToken, position, speedVector)
					.WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx);
				return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);

				if (ShouldTryMedia2Fallback(ex))
				{
					// A NaN zoom is passed on as 0f, which this call treats as an absolute zoom
					// position.
					var xiaoFengResult = await _xiaoFengFallback.AbsoluteMoveAsync(
						device,
						credentials,
						profileToken,
						pan,
						tilt,
						float.IsNaN(zoom) ? 0f : zoom,
						timeoutInSeconds);
					if (xiaoFengResult.Data)
					{
						return xiaoFengResult;
					}

					exceptions.AddRange(xiaoFengResult.Exceptions);
				}

				Logging.Debug($"SolriRexOnvifWrapper.AbsoluteMoveAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Stops both pan/tilt and zoom movement on the profile, with the same budget, connect and
		/// fallback pattern as the other PTZ calls.
		/// </summary>
		public async Task<FailableReturn<bool>> StopAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.PTZ?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.StopAsync: PTZ service not available");
					exceptions.Add(new InvalidOperationException("PTZ service not available"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);
				// The two true arguments ask the device to stop the pan/tilt and zoom axes.
				var stopTask = ptzClient.QuickOnvif_StopAsync(profileToken, true, true);
				await stopTask.WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);

				if (ShouldTryMedia2Fallback(ex))
				{
					var xiaoFengResult = await _xiaoFengFallback.StopAsync(device, credentials, profileToken, timeoutInSeconds);
					if (xiaoFengResult.Data)
					{
						return xiaoFengResult;
					}

					exceptions.AddRange(xiaoFengResult.Exceptions);
				}

				Logging.Debug($"SolriRexOnvifWrapper.StopAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Reports whether the imaging service offers any focus move mode for the video source.
		/// Connect and client-creation failures arrive as exceptions from
		/// CreateConnectedClientAsync and are caught below.
		/// </summary>
		public async Task<FailableReturn<bool>> IsFocusSupportedAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = await CreateConnectedClientAsync(device, credentials, timeoutInSeconds);
				// Throws when the device lists no Imaging address, so the method returns false
				// with that exception.
				var imagingClient = CreateImagingClient(client);

				// Check if Move is supported by checking MoveOptions
				var moveOptions = await imagingClient.GetMoveOptionsAsync(videoSourceToken)
					.WaitWithBudgetAsync(new TimeoutBudget(timeoutInSeconds));

				// Any one of continuous, relative or absolute move options counts as support.
				bool isSupported = moveOptions?.Continuous != null || moveOptions?.Relative != null || moveOptions?.Absolute != null;
				return new FailableReturn<bool>(isSupported, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.IsFocusSupportedAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Switches the video source to manual focus if needed, then starts a continuous focus
		/// move. The move is sent without a stop, so StopFocusAsync ends it.
		/// </summary>
		public async Task<FailableReturn<bool>> ContinuousFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float speed, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = await CreateConnectedClientAsync(device, credentials, timeoutInSeconds);
				var imagingClient = CreateImagingClient(client);
				// Shared by the focus-mode change and the move, separate from the budget used
				// while connecting.
				var budget = new TimeoutBudget(timeoutInSeconds);

				// Runs first because the move is sent only after any switch to manual focus has
				// completed.
				await EnsureManualFocusAsync(imagingClient, videoSourceToken, budget);

				// The direction sets the sign and the speed's own sign is ignored. Speed -0.4
				// gives 0.4 for Far and -0.4 for any other direction.
				float finalSpeed = direction == FocusDirection.Far ? Math.Abs(speed) : -Math.Abs(speed);

				await imagingClient.MoveAsync(videoSourceToken, new SolriRex.Onvif.Imaging.FocusMove
				{
					Continuous = new SolriRex.Onvif.Imaging.ContinuousFocus
					{
						Speed = finalSpeed
					}
				}).WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.ContinuousFocusMoveAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Moves focus by a signed distance after making sure focus is manual, with the same
		/// connect and budget pattern as ContinuousFocusMoveAsync.
		/// </summary>
		public async Task<FailableReturn<bool>> RelativeFocusMoveAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, FocusDirection direction, float distance, float speed, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = await CreateConnectedClientAsync(device, credentials, timeoutInSeconds);
				var imagingClient = CreateImagingClient(client);
				var budget = new TimeoutBudget(timeoutInSeconds);

				await EnsureManualFocusAsync(imagingClient, videoSourceToken, budget);

				// Example: distance 5 gives +5 for Far and -5 for any other direction.
				float signedDistance = direction == FocusDirection.Far ? Math.Abs(distance) : -Math.Abs(distance);

				// SpeedSpecified must be true for the XML serializer to send the optional Speed
				// element; the speed is made positive first.
				await imagingClient.MoveAsync(videoSourceToken, new SolriRex.Onvif.Imaging.FocusMove
				{
					Relative = new SolriRex.Onvif.Imaging.RelativeFocus
					{
						Distance = signedDistance,
						Speed = Math.Abs(speed),
						SpeedSpecified = true
					}
				}).WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.RelativeFocusMoveAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Sends an imaging Stop for the video source without touching the focus mode set by the
		/// move methods.
		/// </summary>
		public async Task<FailableReturn<bool>> StopFocusAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = await CreateConnectedClientAsync(device, credentials, timeoutInSeconds);
				var imagingClient = CreateImagingClient(client);

				await imagingClient.StopAsync(videoSourceToken)
					.WaitWithBudgetAsync(new TimeoutBudget(timeoutInSeconds));

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.StopFocusAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Lists the PTZ presets of a profile, with the same budget and connect pattern as the PTZ
		/// moves but no XiaoFeng fallback.
		/// </summary>
		public async Task<FailableReturn<IEnumerable<OnvifPreset>>> GetPresetsAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.PTZ?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.GetPresetsAsync: PTZ service not available");
					exceptions.Add(new InvalidOperationException("PTZ service not available"));
					return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
				}

				var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);
				var presetsTask = ptzClient.GetPresetsAsync(profileToken);
				var presets = await presetsTask.WaitWithBudgetAsync(budget);

				// A response without a preset array counts as success with an empty list and an
				// empty exceptions list.
				if (presets?.Preset == null)
				{
					return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
				}

				var presetList = new List<OnvifPreset>();
				foreach (var preset in presets.Preset)
				{
					// Name falls back to the token, then to "Unknown", so every entry has a
					// display name; a missing token becomes an empty string.
					presetList.Add(new OnvifPreset
					{
						Token = preset.token ?? string.Empty,
						Name = preset.Name ?? preset.token ?? "Unknown"
					});
				}

				return new FailableReturn<IEnumerable<OnvifPreset>>(presetList, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.GetPresetsAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<IEnumerable<OnvifPreset>>(Enumerable.Empty<OnvifPreset>(), exceptions);
			}
		}

		/// <summary>
		/// Creates or overwrites a PTZ preset at the camera's current position and returns the
		/// token the camera reports, with no XiaoFeng fallback.
		/// </summary>
		public async Task<FailableReturn<string?>> SetPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetName, string? presetToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<string?>(null, exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.PTZ?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.SetPresetAsync: PTZ service not available");
					exceptions.Add(new InvalidOperationException("PTZ service not available"));
					return new FailableReturn<string?>(null, exceptions);
				}

				var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);

				// Use the proper SetPresetRequest object with all parameters:
				// - ProfileToken: The profile to use for setting the preset
				// - PresetName: Friendly name for the preset
				// - PresetToken: Optional token for updating existing preset (null for new preset)
				var setPresetRequest = new SetPresetRequest
				{
					ProfileToken = profileToken,
					PresetName = presetName,
					PresetToken = string.IsNullOrWhiteSpace(presetToken) ? null : presetToken
				};

				// The whole request object is passed, so the optional preset token is sent only
				// when one was given.
				var setPresetTask = ptzClient.SetPresetAsync(setPresetRequest);
				var setPresetResult = await setPresetTask.WaitWithBudgetAsync(budget);

				// A response without a token gives null Data with an empty exceptions list, the
				// same Data value a failure returns.
				var resultToken = setPresetResult?.PresetToken;
				return new FailableReturn<string?>(resultToken, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<string?>(null, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.SetPresetAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<string?>(null, exceptions);
			}
		}

		/// <summary>
		/// Sends the camera to a stored preset, always at speed 1.0 on pan, tilt and zoom.
		/// </summary>
		public async Task<FailableReturn<bool>> GoToPresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.PTZ?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.GoToPresetAsync: PTZ service not available");
					exceptions.Add(new InvalidOperationException("PTZ service not available"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);
				var speed = new PTZSpeed
				{
					PanTilt = new Vector2D { x = 1.0f, y = 1.0f },
					Zoom = new Vector1D { x = 1.0f }
				};

				var gotoPresetTask = ptzClient.GotoPresetAsync(profileToken, presetToken, speed);
				await gotoPresetTask.WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.GoToPresetAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Deletes one preset from the profile, with the same connect, pause and budget pattern as
		/// the other preset calls.
		/// </summary>
		public async Task<FailableReturn<bool>> RemovePresetAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string profileToken, string presetToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.PTZ?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.RemovePresetAsync: PTZ service not available");
					exceptions.Add(new InvalidOperationException("PTZ service not available"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var ptzClient = new PTZClient(client.ClientFactory, client.Capabilities.PTZ.XAddr);
				var removeTask = ptzClient.RemovePresetAsync(profileToken, presetToken);
				await removeTask.WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.RemovePresetAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

        /// <summary>
        /// Collects a snapshot of device, network and media data for inspection. Each request has
        /// its own try block and records "&lt;Name&gt;_Error" text on failure instead of stopping.
        /// Only failing to create or connect the client adds to the exceptions list. One budget
        /// covers the whole sequence.
        /// </summary>
        public async Task<FailableReturn<Dictionary<string, object?>>> GatherAllRawInformationAsync(
            IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
        {
            var exceptions = new List<Exception>();
            var rawData = new Dictionary<string, object?>();
            // With every step run, the pauses alone are 3000 + 7 × 5000 = 38000 ms, all passed
            // through this budget.
            var budget = new TimeoutBudget(timeoutInSeconds);
            
            try
            {
                using var client = CreateClient(device, credentials);
                if (client == null)
                {
                    // The dictionary is returned even on this failure, carrying an "Error" entry.
                    rawData["Error"] = "Failed to create client";
                    exceptions.Add(new ArgumentException("Failed to create client"));
                    return new FailableReturn<Dictionary<string, object?>>(rawData, exceptions);
                }

                await client.ConnectAsync().WaitWithBudgetAsync(budget);
                await budget.DelayAsync(3000);

                // These two come from the connect itself and need no further request.
                if (client.DeviceInformation != null)
                {
                    rawData["DeviceInformation"] = client.DeviceInformation;
                }

                if (client.Capabilities != null)
                {
                    rawData["Capabilities"] = client.Capabilities;
                }

                try
                {
                    await budget.DelayAsync(DELAY_BETWEEN_REQUESTS_MS);
                    // The true argument asks the device to include each service's capabilities in
                    // the reply.
                    var svcParam = await client.DeviceClient.GetServicesAsync(true).WaitWithBudgetAsync(budget);
                    rawData["Services"] = svcParam;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    // Errors are stored as text so the rest of the collection continues and the
                    // dictionary holds only plain values.
                    rawData["Services_Error"] = ex.ToString();
                }

                try
                {
                    await budget.DelayAsync(DELAY_BETWEEN_REQUESTS_MS);
                    var timeInfo = await client.DeviceClient.GetSystemDateAndTimeAsync().WaitWithBudgetAsync(budget);
                    rawData["SystemDateAndTime"] = timeInfo;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    rawData["SystemDateAndTime_Error"] = ex.ToString();
                }

                try
                {
                    await budget.DelayAsync(DELAY_BETWEEN_REQUESTS_MS);
                    var networks = await client.DeviceClient.GetNetworkInterfacesAsync().WaitWithBudgetAsync(budget);
                    rawData["NetworkInterfaces"] = networks;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    rawData["NetworkInterfaces_Error"] = ex.ToString();
                }

                try
                {
                    await budget.DelayAsync(DELAY_BETWEEN_REQUESTS_MS);
                    var dns = await client.DeviceClient.GetDNSAsync().WaitWithBudgetAsync(budget);
                    rawData["DNS"] = dns;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    rawData["DNS_Error"] = ex.ToString();
                }

                // Also get Media Profiles if available
                if (client.Capabilities?.Media?.XAddr != null)
                {
                    // The three media calls share one try block, so the first failure skips the
                    // rest and leaves a single Media_Error entry.
                    try
                    {
                        var mediaClient = new MediaClient(client.ClientFactory, client.Capabilities.Media.XAddr);
                        
                        await budget.DelayAsync(DELAY_BETWEEN_REQUESTS_MS);
                        var profiles = await mediaClient.GetProfilesAsync().WaitWithBudgetAsync(budget);
                        rawData["MediaProfiles"] = profiles;

                        await budget.DelayAsync(DELAY_BETWEEN_REQUESTS_MS);
                        var sources = await mediaClient.GetVideoSourcesAsync().WaitWithBudgetAsync(budget);
                        rawData["VideoSources"] = sources;

                        await budget.DelayAsync(DELAY_BETWEEN_REQUESTS_MS);
                        var audioSourcesResp = await mediaClient.GetAudioSourcesAsync().WaitWithBudgetAsync(budget);
                        rawData["AudioSources"] = audioSourcesResp;
                    }
                    catch (Exception ex)
                    {
                        Logging.Debug(ex);
                        rawData["Media_Error"] = ex.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Entries gathered before the failure stay in the dictionary next to
                // General_Error.
                Logging.Debug(ex);
                rawData["General_Error"] = ex.ToString();
                exceptions.Add(ex);
            }

            return new FailableReturn<Dictionary<string, object?>>(rawData, exceptions);
        }

		/// <summary>
		/// Reads the IR cut filter setting of a video source and maps ON, OFF and AUTO directly
		/// onto NightMode. Two 3 s pauses run through the budget, one after connecting and one
		/// before reading the settings.
		/// </summary>
		public async Task<FailableReturn<NightMode>> GetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.Imaging?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.GetNightModeAsync: Imaging service not available");
					exceptions.Add(new InvalidOperationException("Imaging service not available"));
					return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
				}

				var imagingClient = new SolriRex.Onvif.Imaging.ImagingPortClient(client.ClientFactory, client.Capabilities.Imaging.XAddr);

				await budget.DelayAsync(3000);
				var getTask = imagingClient.GetImagingSettingsAsync(videoSourceToken);
				var imagingSettings = await getTask.WaitWithBudgetAsync(budget);

				// IrCutFilterSpecified false means the reply carried no IR cut filter element;
				// this is reported as NotSupported with no exception.
				if (imagingSettings == null || imagingSettings.IrCutFilterSpecified == false)
				{
					Logging.Debug("SolriRexOnvifWrapper.GetNightModeAsync: IrCutFilter not specified");
					return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
				}

				var irCutFilter = imagingSettings.IrCutFilter;

				NightMode mode;
				switch (irCutFilter)
				{
					case SolriRex.Onvif.Imaging.IrCutFilterMode.ON:
						mode = NightMode.On;
						break;
					case SolriRex.Onvif.Imaging.IrCutFilterMode.OFF:
						mode = NightMode.Off;
						break;
					case SolriRex.Onvif.Imaging.IrCutFilterMode.AUTO:
						mode = NightMode.Auto;
						break;
					// Any other filter value also becomes NotSupported, with an empty exceptions
					// list.
					default:
						mode = NightMode.NotSupported;
						break;
				}

				return new FailableReturn<NightMode>(mode, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx); return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.GetNightModeAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<NightMode>(NightMode.NotSupported, exceptions);
			}
		}

		/// <summary>
		/// Read-modify-write of the imaging settings: fetches the current settings, changes only
		/// the IR cut filter and sends the settings back, so the other imaging values are resent as
		/// read.
		/// </summary>
		public async Task<FailableReturn<bool>> SetNightModeAsync(IDiscoveredDevice device, IDeviceCredentials credentials, string videoSourceToken, NightMode mode, Seconds timeoutInSeconds)
		{
			var exceptions = new List<Exception>();
			try
			{
				using var client = CreateClient(device, credentials);

				if (client == null)
				{
					exceptions.Add(new ArgumentException("Failed to create client"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var budget = new TimeoutBudget(timeoutInSeconds);
				await client.ConnectAsync().WaitWithBudgetAsync(budget);
				await budget.DelayAsync(3000);

				if (client.Capabilities?.Imaging?.XAddr == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.SetNightModeAsync: Imaging service not available");
					exceptions.Add(new InvalidOperationException("Imaging service not available"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var imagingClient = new SolriRex.Onvif.Imaging.ImagingPortClient(client.ClientFactory, client.Capabilities.Imaging.XAddr);

				await budget.DelayAsync(3000);
				var getTask = imagingClient.GetImagingSettingsAsync(videoSourceToken);
				var imagingSettings = await getTask.WaitWithBudgetAsync(budget);

				// Without current settings nothing is written, since the write sends a complete
				// settings object.
				if (imagingSettings == null)
				{
					Logging.Debug("SolriRexOnvifWrapper.SetNightModeAsync: Failed to get current settings");
					exceptions.Add(new InvalidOperationException("Failed to get current settings"));
					return new FailableReturn<bool>(false, exceptions);
				}

				var modifiedSettings = imagingSettings;
				// NotSupported and any other value are written as AUTO.
				modifiedSettings.IrCutFilter = mode switch
				{
					NightMode.On => SolriRex.Onvif.Imaging.IrCutFilterMode.ON,
					NightMode.Off => SolriRex.Onvif.Imaging.IrCutFilterMode.OFF,
					NightMode.Auto => SolriRex.Onvif.Imaging.IrCutFilterMode.AUTO,
					_ => SolriRex.Onvif.Imaging.IrCutFilterMode.AUTO
				};
				// Without this flag the XML serializer leaves the IrCutFilter element out of the
				// write.
				imagingSettings.IrCutFilterSpecified = true;

				// The third argument true asks the device to keep the setting across reboots.
				var setTask = imagingClient.SetImagingSettingsAsync(videoSourceToken, modifiedSettings, true);
				await setTask.WaitWithBudgetAsync(budget);

				return new FailableReturn<bool>(true, new List<Exception>());
			}
			catch (TimeoutException tEx)
			{
				Logging.Debug(tEx);
				exceptions.Add(tEx);
				return new FailableReturn<bool>(false, exceptions);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Debug($"SolriRexOnvifWrapper.SetNightModeAsync failed: {ex}");
				exceptions.Add(ex);
				return new FailableReturn<bool>(false, exceptions);
			}
		}

		/// <summary>
		/// Throws instead of returning null, for the focus methods that wrap its result in using.
		/// The connect and the 3 s pause use their own budget, separate from the one the caller
		/// creates.
		/// </summary>
		private async Task<CustomQuickOnvifClient> CreateConnectedClientAsync(IDiscoveredDevice device, IDeviceCredentials credentials, Seconds timeoutInSeconds)
		{
			var client = CreateClient(device, credentials);
			if (client == null)
			{
				throw new ArgumentException("Failed to create client");
			}

			var budget = new TimeoutBudget(timeoutInSeconds);
			await client.ConnectAsync().WaitWithBudgetAsync(budget);
			await budget.DelayAsync(3000);
			return client;
		}

		/// <summary>
		/// Throws when the device lists no Imaging address, which the focus methods report as a
		/// failed result.
		/// </summary>
		private static SolriRex.Onvif.Imaging.ImagingPortClient CreateImagingClient(SolriRex.Onvif.OnvifClient client)
		{
			if (client.Capabilities?.Imaging?.XAddr == null)
			{
				throw new InvalidOperationException("Imaging service not available");
			}

			return new SolriRex.Onvif.Imaging.ImagingPortClient(client.ClientFactory, client.Capabilities.Imaging.XAddr);
		}

		/// <summary>
		/// Makes sure the video source is in manual focus before a focus move. Settings already set
		/// to MANUAL cause no write. Otherwise the fetched settings are sent back with MANUAL focus
		/// and the persistence flag false.
		/// </summary>
		private static async Task EnsureManualFocusAsync(SolriRex.Onvif.Imaging.ImagingPortClient imagingClient, string videoSourceToken, TimeoutBudget budget)
		{
			var settings = await imagingClient.GetImagingSettingsAsync(videoSourceToken)
				.WaitWithBudgetAsync(budget);
			if (settings == null)
			{
				throw new InvalidOperationException("Failed to get current imaging settings");
			}

			var modifiedSettings = settings;
			// A reply with no Focus section gets an empty one, so the mode check and assignment
			// below do not hit null.
			modifiedSettings.Focus ??= new SolriRex.Onvif.Imaging.FocusConfiguration20();

			if (settings.Focus.AutoFocusMode == SolriRex.Onvif.Imaging.AutoFocusMode.MANUAL)
			{
				return;
			}

			settings.Focus.AutoFocusMode = SolriRex.Onvif.Imaging.AutoFocusMode.MANUAL;
			// The false third argument leaves the change unpersisted; the other settings are sent
			// back as they were read.
			await imagingClient.SetImagingSettingsAsync(videoSourceToken, settings, false)
				.WaitWithBudgetAsync(budget);
		}

		/// <summary>
		/// Used from worker threads' finally blocks: a Dispose failure is logged as a warning and
		/// swallowed, so it cannot replace the result or exception the worker already recorded.
		/// </summary>
		private static void DisposeClientSafely(CustomQuickOnvifClient? client, string operationName)
		{
			if (client == null)
			{
				return;
			}

			try
			{
				client.Dispose();
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				Logging.Warning($"[ONVIF SolriRex] {operationName}: disposing client failed: {ex}");
			}
		}

	}
}
