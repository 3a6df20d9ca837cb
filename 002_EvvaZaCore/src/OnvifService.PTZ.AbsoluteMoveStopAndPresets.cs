/*
 * Drives ONVIF pan-tilt-zoom work for a device: absolute moves, stopping, listing presets and
 * setting a preset, plus emulating relative and diagonal moves with timed continuous pulses or
 * one-axis steps. Move and stop commands issued here pass through ExecutePtzCommandWithRetryAsync,
 * which makes up to three attempts inside a TimeoutBudget. A budget created by an entry point is
 * shared by every call that entry point makes, such as the Stop sent before an absolute move, so
 * earlier steps use up time that later steps would otherwise get. The public methods catch every
 * exception and return it inside a FailableReturn. The internal helpers collect the exceptions
 * from each step into one list and report success as a bool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvvaZa.Core
{
    public partial class OnvifService
    {
        /// <summary>
        /// Emulates a relative move with a continuous move, a wait and a stop, all under the
        /// caller's budget. The wait is what turns the requested magnitude into distance.
        /// </summary>
        async Task<FailableReturn<bool>> ExecuteContinuousPulseEmulationAsync(IDevice device, IOnvifLibraryWrapper wrapper, string profileToken, PtzDirection direction, float requestedSpeed, float requestedMagnitude, TimeoutBudget budget, string operationName)
        {
            var ipAddress = device.DiscoveredDevice?.IPAddress;
            // Speed and duration are worked out separately, so speed sets how fast the camera
            // moves and magnitude sets only how long it moves.
            var normalizedSpeed = NormalizeContinuousPulseEmulationSpeed(requestedSpeed);
            var mainPulseDuration = GetContinuousPulseEmulationDuration(requestedMagnitude);

            Logging.Info($"[ONVIF PTZ] {operationName} emulation started: relative via continuous pulse, ip={ipAddress}, direction={direction}, speed={normalizedSpeed}, wrapper={wrapper.LibraryType}");

            var moveResult = await ExecutePtzCommandWithRetryAsync(
                timeoutSeconds => wrapper.ContinuousMoveAsync(device.DiscoveredDevice, device.DeviceCredentials, profileToken, direction, normalizedSpeed, timeoutSeconds),
                $"{operationName}.ContinuousEmulationMove",
                ipAddress,
                budget);

            // If the move fails, no stop is sent and the move's own result, with its exceptions,
            // goes back to the caller.
            if (!moveResult.Data)
            {
                return moveResult;
            }

            // The wait draws on the same budget, so a long pulse leaves less time for the retries
            // of the stop that follows.
            await budget.DelayAsync(mainPulseDuration);

            var stopResult = await ExecutePtzCommandWithRetryAsync(
                timeoutSeconds => wrapper.StopAsync(device.DiscoveredDevice, device.DeviceCredentials, profileToken, timeoutSeconds),
                $"{operationName}.ContinuousEmulationStop",
                ipAddress,
                budget);

            if (!stopResult.Data)
            {
                return stopResult;
            }

            // A fresh, empty exception list is returned on success. This matches the retry helper,
            // which also drops the exceptions from earlier attempts once an attempt succeeds.
            return new FailableReturn<bool>(true, new List<Exception>());
        }

        /// <summary>
        /// Emulates a diagonal continuous move by pulsing one axis at a time: move, wait for a
        /// fixed pulse, then stop. The step sequence comes from the helper, capped by the device
        /// setting, or 2 when no PTZ settings exist.
        /// </summary>
        async Task<FailableReturn<bool>> ExecuteContinuousDiagonalEmulationAsync(IDevice device, PtzDirection diagonalDirection, float speed, TimeoutBudget budget)
        {
            var steps = PtzDiagonalMovementEmulationHelper.BuildAxisStepSequence(
                diagonalDirection,
                device.PtzSettings?.MaxDiagonalMovementEmulationMoves ?? 2);
            var exceptions = new List<Exception>();
            var allSucceeded = true;

            // A failed step does not stop the loop. Every step runs, and allSucceeded ends up true
            // only if every move and every stop reported true.
            for (var index = 0; index < steps.Count; index++)
            {
                var step = steps[index];
                var moveResult = await ContinuousMoveInternal(device, step, speed);
                AddPtzResultExceptions(exceptions, moveResult);
                allSucceeded &= moveResult.Data;

                await budget.DelayAsync(DiagonalContinuousEmulationPulseDuration);

                // This stop also stops focus and fetches the profile token again, so each step
                // pays for a full stop sequence out of the budget.
                var stopResult = await StopPtzMovementInternal(device, budget);
                AddPtzResultExceptions(exceptions, stopResult);
                allSucceeded &= stopResult.Data;

                // The pause between steps is skipped after the last step, so the method returns
                // right after the final stop.
                if (index < steps.Count - 1)
                {
                    await budget.DelayAsync(DiagonalContinuousEmulationInterStepDelay);
                }
            }

            return new FailableReturn<bool>(allSucceeded, exceptions);
        }

        /// <summary>
        /// Emulates a diagonal relative move as a series of one-axis relative moves that split the
        /// requested pan and tilt between them. Unlike the continuous variant, it sends no stops
        /// and waits for no delays.
        /// </summary>
        async Task<FailableReturn<bool>> ExecuteRelativeDiagonalEmulationAsync(IDevice device, PtzDirection diagonalDirection, float pan, float tilt, float speed)
        {
            // If the direction cannot be split into a horizontal part and a vertical part, for
            // example a plain axis direction or a zoom, the request goes through unchanged as one
            // relative move.
            if (!PtzDiagonalMovementEmulationHelper.TryGetAxisDirections(diagonalDirection, out var horizontalDirection, out var verticalDirection))
            {
                return await RelativeMoveInternal(device, diagonalDirection, pan, tilt, speed);
            }

            var steps = PtzDiagonalMovementEmulationHelper.BuildAxisStepSequence(
                diagonalDirection,
                device.PtzSettings?.MaxDiagonalMovementEmulationMoves ?? 2);
            var horizontalStepCount = steps.Count(step => step == horizontalDirection);
            var verticalStepCount = steps.Count(step => step == verticalDirection);
            // The magnitude is shared evenly among the steps on each axis. If the sequence held
            // two horizontal steps and one vertical step, a pan of -0.4 would become 0.2 per
            // horizontal step and the whole tilt would go to the vertical step. The sign is
            // dropped, so each step's direction alone says which way it moves.
            var horizontalStepPan = horizontalStepCount > 0 ? Math.Abs(pan) / horizontalStepCount : 0f;
            var verticalStepTilt = verticalStepCount > 0 ? Math.Abs(tilt) / verticalStepCount : 0f;
            var exceptions = new List<Exception>();
            var allSucceeded = true;

            foreach (var step in steps)
            {
                // A step moves only along its own axis, so the other component is sent as zero.
                var stepPan = step == horizontalDirection ? horizontalStepPan : 0f;
                var stepTilt = step == verticalDirection ? verticalStepTilt : 0f;
                var moveResult = await RelativeMoveInternal(device, step, stepPan, stepTilt, speed);
                AddPtzResultExceptions(exceptions, moveResult);
                allSucceeded &= moveResult.Data;
            }

            return new FailableReturn<bool>(allSucceeded, exceptions);
        }

        /// <summary>
        /// Copies a result's exceptions into the shared list only when the result reports that it
        /// has some and the list is not empty.
        /// </summary>
        static void AddPtzResultExceptions(List<Exception> exceptions, FailableReturn<bool> result)
        {
            if (!result.HasNoExceptions && result.Exceptions.Any())
            {
                exceptions.AddRange(result.Exceptions);
            }
        }

        /// <summary>
        /// Maps a direction to signed pan, tilt and zoom deltas. Left and Up are positive, Right
        /// and Down negative, and diagonals combine both signs. For zoom directions the speed
        /// argument is reused as the zoom delta, so ZoomOut with speed 0.5 gives a zoom of -0.5.
        /// Directions not listed get a false leading flag and all-zero deltas.
        /// </summary>
        internal static RelativeMoveDirectionComponents ConvertDirectionToRelativeComponents(PtzDirection direction, float pan, float tilt, float speed)
        {
            // Absolute values are taken first so the direction alone sets the sign, whatever sign
            // the caller used.
            var absPan = Math.Abs(pan);
            var absTilt = Math.Abs(tilt);
            var absZoom = Math.Abs(speed);

            return direction switch
            {
                PtzDirection.Up => new RelativeMoveDirectionComponents(true, 0f, absTilt, 0f),
                PtzDirection.Down => new RelativeMoveDirectionComponents(true, 0f, -absTilt, 0f),
                PtzDirection.Left => new RelativeMoveDirectionComponents(true, absPan, 0f, 0f),
                PtzDirection.Right => new RelativeMoveDirectionComponents(true, -absPan, 0f, 0f),
                PtzDirection.UpLeft => new RelativeMoveDirectionComponents(true, absPan, absTilt, 0f),
                PtzDirection.UpRight => new RelativeMoveDirectionComponents(true, -absPan, absTilt, 0f),
                PtzDirection.DownLeft => new RelativeMoveDirectionComponents(true, absPan, -absTilt, 0f),
                PtzDirection.DownRight => new RelativeMoveDirectionComponents(true, -absPan, -absTilt, 0f),
                PtzDirection.ZoomIn => new RelativeMoveDirectionComponents(true, 0f, 0f, absZoom),
                PtzDirection.ZoomOut => new RelativeMoveDirectionComponents(true, 0f, 0f, -absZoom),
                _ => new RelativeMoveDirectionComponents(false, 0f, 0f, 0f),
            };
        }

        /// <summary>
        /// Turns a magnitude into a pulse length: 1400 ms plus 8000 ms for each unit, limited to
        /// 1400–3600 ms. A magnitude of 0.1 (or -0.1) gives 2200 ms. Any magnitude of 0.275 or more
        /// reaches the 3600 ms cap, so most of the 0–1 range gives the same duration.
        /// </summary>
        static Milliseconds GetContinuousPulseEmulationDuration(float requestedMagnitude)
        {
            var clampedMagnitude = Math.Clamp(Math.Abs(requestedMagnitude), 0f, 1f);
            var durationMilliseconds = (int)Math.Clamp(Math.Round(1400d + (clampedMagnitude * 8000d), MidpointRounding.AwayFromZero), 1400d, 3600d);
            return new Milliseconds(durationMilliseconds);
        }

        static bool IsXmlWriterError(Exception ex)
        {
            // Check if this is an XML writer error (XmlWellFormedWriter or similar)
            // that indicates a transient state issue with the ONVIF device
            var exMessage = ex.ToString().ToLowerInvariant();
            // The whole ToString text is searched, which includes inner exceptions and the stack
            // trace. The separate StackTrace check still covers exceptions whose ToString has been
            // overridden. Matching is done in lower case, so differences in letter case do not
            // matter.
            var stackTrace = (ex.StackTrace ?? string.Empty).ToLowerInvariant();
            return exMessage.Contains("writer is closed")
                   || exMessage.Contains("xmlwriter")
                   || stackTrace.Contains("xmlwellformedwriter")
                   || stackTrace.Contains("xmlwriter")
                   || exMessage.Contains("in error state");
        }

        /// <summary>
        /// Makes sure a failed token lookup always yields at least one exception, even when the
        /// lookup returned null data and an empty list.
        /// </summary>
        static List<Exception> BuildProfileTokenFailureExceptions(FailableReturn<string> profileTokenResult)
        {
            var exceptions = new List<Exception>(profileTokenResult.Exceptions);
            if (exceptions.Count == 0)
            {
                exceptions.Add(new InvalidOperationException("Failed to get profile token"));
            }

            return exceptions;
        }

        /// <summary>
        /// Makes up to three attempts at a PTZ command, handing each attempt the time left in the
        /// budget. The budget is checked before the try block, so an expired budget escapes this
        /// method instead of being returned as a failure.
        /// </summary>
        static async Task<FailableReturn<bool>> ExecutePtzCommandWithRetryAsync(
            Func<Seconds, Task<FailableReturn<bool>>> operation,
            string operationName,
            System.Net.IPAddress? ipAddress,
            TimeoutBudget budget)
        {
            var exceptions = new List<Exception>();

            for (int attempt = 1; attempt <= 3; attempt++)
            {
                budget.ThrowIfExpired();
                var remainingTimeout = budget.GetRemainingSeconds();

                try
                {
                    var result = await operation(remainingTimeout);
                    // Exceptions from a returned result are kept even if a later attempt runs, so
                    // a final failure carries the exceptions of every attempt.
                    if (!result.HasNoExceptions && result.Exceptions.Any())
                    {
                        exceptions.AddRange(result.Exceptions);
                    }

                    // An XML writer error reported in the result triggers a backoff of 500 ms,
                    // then 1000 ms. On the third attempt it falls through and the result's Data
                    // decides the outcome.
                    if (!result.HasNoExceptions && result.Exceptions.Any(IsXmlWriterError) && attempt < 3)
                    {
                        Logging.Warning($"[ONVIF PTZ] XML Writer error on {operationName} attempt {attempt} for {ipAddress}");
                        await budget.DelayAsync(new Milliseconds(500 * attempt));
                        continue;
                    }

                    // A false result without an XML writer error goes straight to the next attempt
                    // with no delay. After three such attempts, the final return reports failure.
                    if (result.Data)
                    {
                        return new FailableReturn<bool>(true, new List<Exception>());
                    }
                }
                catch (Exception ex) when (IsXmlWriterError(ex) && attempt < 3)
                {
                    Logging.Debug(ex);
                    exceptions.Add(ex);
                    Logging.Warning($"[ONVIF PTZ] XML Writer error on {operationName} attempt {attempt} for {ipAddress}: {ex}");
                    await budget.DelayAsync(new Milliseconds(500 * attempt));
                    continue;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    exceptions.Add(ex);
                    Logging.Error($"[ONVIF PTZ] Error during {operationName} attempt {attempt} for {ipAddress}: {ex}");

                    // After the third thrown failure, everything gathered from all attempts is
                    // returned.
                    if (attempt == 3)
                    {
                        Logging.Error($"[ONVIF PTZ] All 3 {operationName} attempts failed. Exception details: {ex}");
                        return new FailableReturn<bool>(false, exceptions);
                    }

                    // Other thrown errors wait 200 ms, then 400 ms, before the next attempt.
                    await budget.DelayAsync(new Milliseconds(200 * attempt));
                    continue;
                }
            }

            return new FailableReturn<bool>(false, exceptions);
        }

        /// <summary>
        /// Public entry point: any exception, including one from an expired budget, comes back as a
        /// false result holding that single exception.
        /// </summary>
        public async Task<FailableReturn<bool>> AbsoluteMove(IDevice device, float pan, float tilt, float zoom)
        {
            try
            {
                return await AbsoluteMoveInternal(device, pan, tilt, zoom);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                return new FailableReturn<bool>(false, new List<Exception>() { ex });
            }
        }

        async Task<FailableReturn<bool>> AbsoluteMoveInternal(IDevice device, float pan, float tilt, float zoom)
        {
            // One budget covers the whole sequence here: the pre-move stop, the token lookup and
            // the retried absolute move.
            var budget = new TimeoutBudget(PtzOperationTimeoutSeconds);
            Logging.Info($"[ONVIF PTZ] AbsoluteMove started: ip={device.DiscoveredDevice?.IPAddress}, pan={pan}, tilt={tilt}, zoom={zoom}");
            if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
            {
                Logging.Error("[ONVIF PTZ] Device information or credentials missing for AbsoluteMove");
                return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
            }

            // Issue a Stop before the absolute move, ignoring any failure
            await CoreHelper.TryCatchLogAndIgnore(async () =>
            {
                await StopPtzMovementInternal(device, budget);
            });

            var profileTokenResult = await GetProfileTokenAsync(device, budget.GetRemainingSeconds());
            if (profileTokenResult.Data == null)
            {
                Logging.Error("[ONVIF PTZ] Failed to get profile token for AbsoluteMove");
                return new FailableReturn<bool>(false, BuildProfileTokenFailureExceptions(profileTokenResult));
            }

            var profileToken = profileTokenResult.Data;
            var wrapper = GetWrapperForDevice(device);
            // Pan and tilt are scaled to the device's coordinate range before being sent. The
            // caller's values appear in the scaling log, and the scaled values are the ones sent
            // and logged on success.
            var (wrapperPan, wrapperTilt) = PtzPanTiltCoordinateScaler.ScalePanTilt(device, pan, tilt);
            LogPanTiltCoordinateScalingIfNeeded(device, "AbsoluteMove", pan, tilt, wrapperPan, wrapperTilt);
            var wrapperZoom = GetWrapperZoomValue(device, zoom, "AbsoluteMove");
            var result = await ExecutePtzCommandWithRetryAsync(
                timeoutSeconds => wrapper.AbsoluteMoveAsync(device.DiscoveredDevice, device.DeviceCredentials, profileToken, wrapperPan, wrapperTilt, wrapperZoom, timeoutSeconds),
                "AbsoluteMove",
                device.DiscoveredDevice?.IPAddress,
                budget);

            // Exceptions from failed earlier attempts are dropped on success, and the failure
            // result from the retry helper is passed on as is.
            if (result.Data)
            {
                Logging.Info($"[ONVIF PTZ] AbsoluteMove successful: ip={device.DiscoveredDevice?.IPAddress}, pan={wrapperPan.ToStringInvariant()}, tilt={wrapperTilt.ToStringInvariant()}, zoom={FormatPtzAxisValue(wrapperZoom)}");
                return new FailableReturn<bool>(true, new List<Exception>());
            }

            return result;
        }

        /// <summary>
        /// Any support value other than an explicit false, including an unknown one, sends the zoom
        /// unchanged. Only a definite false replaces it with NaN.
        /// </summary>
        static float GetWrapperZoomValue(IDevice device, float zoom, string operationName)
        {
            if (PtzCapabilitySupportResolver.GetEffectiveZoomSupport(device) != false)
            {
                return zoom;
            }

            Logging.Info($"[ONVIF PTZ] {operationName} omits zoom axis because zoom is not supported: ip={device.DiscoveredDevice?.IPAddress}, requestedZoom={zoom.ToStringInvariant()}");
            // NaN marks the zoom axis as left out. FormatPtzAxisValue turns it into "omitted" in
            // the logs.
            return float.NaN;
        }

        static void LogPanTiltCoordinateScalingIfNeeded(IDevice device, string operationName, float originalPan, float originalTilt, float scaledPan, float scaledTilt)
        {
            // Exact float equality is used, so the log line appears only when the scaler actually
            // changed a value.
            if (originalPan == scaledPan && originalTilt == scaledTilt)
            {
                return;
            }

            var movementScaling = PtzPanTiltCoordinateScaler.GetEffectiveMovementScaling(device);
            Logging.Info($"[ONVIF PTZ] {operationName} pan/tilt scaled: ip={device.DiscoveredDevice?.IPAddress}, movementScaling={movementScaling.ToStringInvariant()}, pan={originalPan.ToStringInvariant()}, tilt={originalTilt.ToStringInvariant()}, scaledPan={scaledPan.ToStringInvariant()}, scaledTilt={scaledTilt.ToStringInvariant()}");
        }

        static string FormatPtzAxisValue(float value)
        {
            return float.IsNaN(value) ? "omitted" : value.ToStringInvariant();
        }

        /// <summary>
        /// Stops all PTZ movement and focus movement for the specified device.
        ///
        /// This method first attempts to get the ONVIF profile token for the device,
        /// then calls the wrapper's StopAsync method to stop movement with retry logic.
        /// Focus movement is stopped afterwards in any case.
        ///
        /// Returns FailableReturn with bool indicating success and Exceptions list containing any errors.
        ///
        /// On success, returns true together with any exceptions collected while stopping focus.
        /// If device is not initialized, returns (false, new List&lt;Exception&gt; { InvalidOperationException }).
        /// If getting profile token fails, returns false with the accumulated profile-token exceptions.
        /// If stopping fails, returns false with the collected exceptions.
        /// </summary>
        /// <param name="device">The device to stop movement for. Must be initialized with DiscoveredDevice and DeviceCredentials.</param>
        /// <returns>A FailableReturn containing a boolean indicating success and a list of exceptions if any occurred.</returns>
        public async Task<FailableReturn<bool>> StopPtzMovement(IDevice device)
        {
            try
            {
                // Each public stop call gets a fresh budget. Internal callers pass in their own
                // budget instead.
                var budget = new TimeoutBudget(PtzOperationTimeoutSeconds);
                return await StopPtzMovementInternal(device, budget);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                return new FailableReturn<bool>(false, new List<Exception>() { ex });
            }
        }

        async Task<FailableReturn<bool>> StopPtzMovementInternal(IDevice device, TimeoutBudget budget)
        {
            Logging.Info($"[ONVIF PTZ] StopPtzMovement started: ip={device.DiscoveredDevice?.IPAddress}");
            if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
            {
                Logging.Error("[ONVIF PTZ] Device information or credentials missing for StopPtzMovement");
                return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
            }

            var exceptions = new List<Exception>();
            var ptzStopped = false;

            // A failed token lookup does not end the method. Its exceptions are recorded and the
            // focus stop still runs.
            var profileTokenResult = await GetProfileTokenAsync(device, budget.GetRemainingSeconds());
            if (profileTokenResult.Data != null)
            {
                var wrapper = GetWrapperForDevice(device);
                var stopResult = await ExecutePtzCommandWithRetryAsync(
                    timeoutSeconds => wrapper.StopAsync(device.DiscoveredDevice, device.DeviceCredentials, profileTokenResult.Data, timeoutSeconds),
                    "StopPtzMovement",
                    device.DiscoveredDevice?.IPAddress,
                    budget);

                if (!stopResult.HasNoExceptions && stopResult.Exceptions.Any())
                {
                    exceptions.AddRange(stopResult.Exceptions);
                }

                // Only the PTZ stop result decides overall success. The focus stop's outcome is
                // logged and its exceptions are kept, but it never changes the bool.
                ptzStopped = stopResult.Data;
            }
            else
            {
                Logging.Warning("[ONVIF PTZ] Failed to get profile token for StopPtzMovement");
                exceptions.AddRange(BuildProfileTokenFailureExceptions(profileTokenResult));
            }

            // The focus stop draws on the same budget, so it gets whatever time the token lookup
            // and PTZ stop retries left.
            var focusStopResult = await StopFocusInternalAsync(device, budget);
            if (!focusStopResult.HasNoExceptions && focusStopResult.Exceptions.Any())
            {
                exceptions.AddRange(focusStopResult.Exceptions);
            }

            if (ptzStopped)
            {
                Logging.Info($"[ONVIF PTZ] StopPtzMovement successful: ip={device.DiscoveredDevice?.IPAddress}, ptz={ptzStopped}, focus={focusStopResult.Data}");
                return new FailableReturn<bool>(true, exceptions);
            }

            return new FailableReturn<bool>(false, exceptions);
        }

        public async Task<FailableReturn<System.Collections.Generic.IEnumerable<PtzPresetInfo>>> GetPtzPresets(IDevice device)
        {
            try
            {
                return await GetPtzPresetsInternal(device);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                return new FailableReturn<System.Collections.Generic.IEnumerable<PtzPresetInfo>>(Enumerable.Empty<PtzPresetInfo>(), new List<Exception>() { ex });
            }
        }

        /// <summary>
        /// Reads the device's presets in a single attempt, not through the retry helper. Every
        /// failure path returns an empty sequence along with the exceptions.
        /// </summary>
        async Task<FailableReturn<System.Collections.Generic.IEnumerable<PtzPresetInfo>>> GetPtzPresetsInternal(IDevice device)
        {
            Logging.Info($"[ONVIF PTZ] GetPtzPresets started: ip={device.DiscoveredDevice?.IPAddress}");
            // The budget is created before the device check, so its time runs from the start of
            // the call.
            var budget = new TimeoutBudget(PtzOperationTimeoutSeconds);
            if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
            {
                Logging.Error("[ONVIF PTZ] Device information or credentials missing for GetPtzPresets");
                return new FailableReturn<System.Collections.Generic.IEnumerable<PtzPresetInfo>>(Enumerable.Empty<PtzPresetInfo>(), new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
            }

            var profileTokenResult = await GetProfileTokenAsync(device, budget.GetRemainingSeconds());
            if (profileTokenResult.Data == null)
            {
                return new FailableReturn<System.Collections.Generic.IEnumerable<PtzPresetInfo>>(Enumerable.Empty<PtzPresetInfo>(), BuildProfileTokenFailureExceptions(profileTokenResult));
            }

            var profileToken = profileTokenResult.Data;
            var wrapper = GetWrapperForDevice(device);
            try
            {
                budget.ThrowIfExpired();
                var remainingTimeout = budget.GetRemainingSeconds();
                var getResult = await wrapper.GetPresetsAsync(device.DiscoveredDevice, device.DeviceCredentials, profileToken, remainingTimeout);
                // Each of token and name falls back to the other: a preset with an empty token and
                // the name "Home" gets Token "Home" and UserGivenName "Home". If both are missing,
                // each becomes an empty string. Name keeps the raw value, and null data gives an
                // empty list.
                var presetsList = getResult.Data?.Select(p =>
                {
                    var token = !string.IsNullOrWhiteSpace(p.Token) ? p.Token : p.Name;
                    var userGivenName = !string.IsNullOrWhiteSpace(p.Name) ? p.Name : p.Token;
                    return new PtzPresetInfo
                    {
                        Token = token ?? string.Empty,
                        Name = p.Name,
                        UserGivenName = userGivenName ?? string.Empty,
                        ThumbnailPath = null
                    };
                })?.ToList() ?? [];

                Logging.Info($"[ONVIF PTZ] GetPtzPresets successful: ip={device.DiscoveredDevice?.IPAddress}, count={presetsList.Count}");
                var exceptions = new List<Exception>();
                // Exceptions reported by the wrapper come back next to any presets it did return,
                // so the caller can get a partial list together with errors.
                if (!getResult.HasNoExceptions && getResult.Exceptions.Any())
                {
                    exceptions.AddRange(getResult.Exceptions);
                }

                return new FailableReturn<System.Collections.Generic.IEnumerable<PtzPresetInfo>>(presetsList, exceptions);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error($"[ONVIF PTZ] Error during GetPtzPresets for {device.DiscoveredDevice?.IPAddress}: {ex}");
                return new FailableReturn<System.Collections.Generic.IEnumerable<PtzPresetInfo>>(Enumerable.Empty<PtzPresetInfo>(), new List<Exception>() { ex });
            }
        }

        /// <summary>
        /// Public entry point for setting a preset. It returns the result of the internal call, and
        /// turns any thrown exception into a null result holding that exception.
        /// </summary>
        public async Task<FailableReturn<string>> SetPtzPreset(IDevice device, string presetName, string? presetToken = null)
        {
            try
            {
                return await SetPtzPresetInternal(device, presetName, presetToken);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                return new FailableReturn<string>(null, new List<Exception>() { ex });
            }
        }
    }
}
