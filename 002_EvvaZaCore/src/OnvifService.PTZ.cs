/*
 * Drives pan-tilt-zoom motion for a device over ONVIF, in continuous and relative forms. Each
 * public method catches anything its internal path throws and turns it into a false
 * FailableReturn. The internal paths check device data, then choose a route from the device's
 * PtzSettings: diagonal emulation first, then the command emulation mode. That mode can swap a
 * continuous move for a relative one, or a relative move for a continuous pulse. On the standard
 * route they stop current motion, resolve a profile token, and send the command through
 * ExecutePtzCommandWithRetryAsync, all under one budget sized by PtzOperationTimeoutSeconds.
 */
namespace EvvaZa.Core
{
	using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

	public partial class OnvifService : IOnvifService
	{
		/// <summary>
		/// Public wrapper for ContinuousMove that handles exceptions consistently
		/// </summary>
		public async Task<FailableReturn<bool>> ContinuousMove(IDevice device, PtzDirection direction, float speed)
		{
			try
			{
				return await ContinuousMoveInternal(device, direction, speed);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				return new FailableReturn<bool>(false, new List<Exception> { ex });
			}
		}

		/// <summary>
		/// Diagonal emulation is checked before the emulation mode, so a diagonal direction with
		/// emulation enabled never reaches the relative fallback. The budget is created first and
		/// is shared by the stop, the token lookup and the retried move.
		/// </summary>
		private async Task<FailableReturn<bool>> ContinuousMoveInternal(IDevice device, PtzDirection direction, float speed)
		{
			TimeoutBudget budget = new TimeoutBudget(PtzOperationTimeoutSeconds);
			Logging.Info($"[ONVIF PTZ] ContinuousMove started: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}, speed={speed}");

			if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
			{
				Logging.Error("[ONVIF PTZ] Device information or credentials missing for ContinuousMove");
				return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
			}

			if (ShouldEmulateDiagonalMovement(device, direction))
			{
				Logging.Info($"[ONVIF PTZ] ContinuousMove diagonal emulation started: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}, speed={speed}");
				return await ExecuteContinuousDiagonalEmulationAsync(device, direction, speed, budget);
			}

			if (GetPtzCommandEmulationMode(device) == PtzCommandEmulationMode.EmulateContinuousWithRelative)
			{
				Logging.Info($"[ONVIF PTZ] ContinuousMove is emulated via RelativeMove by device setting: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}, intensity={1f}, speed={speed}");
				// The relative fallback runs with pan, tilt and speed all fixed at 1, so the
				// requested speed appears only in the log. The fallback also starts its own budget
				// instead of using what is left of this one.
				return await RelativeMoveInternal(device, direction, 1f, 1f, 1f);
			}

			// Arrêter d'abord les mouvements en cours pour éviter les conflits
			await CoreHelper.TryCatchLogAndIgnore(async () => await this.StopPtzMovementInternal(device, budget));

			// The stop just before this runs through CoreHelper.TryCatchLogAndIgnore and its
			// outcome is not checked, so a failed stop does not prevent the move. The token lookup
			// then gets whatever time the stop left.
			FailableReturn<String> profileTokenResult = await GetProfileTokenAsync(device, budget.GetRemainingSeconds());
			// Only a null Data counts as failure here; BuildProfileTokenFailureExceptions turns
			// the lookup result into the returned exception list.
			if (profileTokenResult.Data == null)
			{
				Logging.Error("[ONVIF PTZ] Failed to get profile token for ContinuousMove");
				return new FailableReturn<bool>(false, BuildProfileTokenFailureExceptions(profileTokenResult));
			}
			string profileToken = profileTokenResult.Data;

			IOnvifLibraryWrapper wrapper = GetWrapperForDevice(device);
			// The delegate takes its per-try timeout from ExecutePtzCommandWithRetryAsync, which
			// also receives the shared budget.
			FailableReturn<bool> moveRet = await ExecutePtzCommandWithRetryAsync(
				timeoutSeconds => wrapper.ContinuousMoveAsync(
					device.DiscoveredDevice,
					device.DeviceCredentials,
					profileToken,
					direction,
					speed,
					timeoutSeconds),
				"ContinuousMove",
				device.DiscoveredDevice?.IPAddress,
				budget);

			// Success is rebuilt with an empty exception list. Any other outcome, including false
			// with exceptions, is passed back unchanged.
			if (moveRet.Data == true)
			{
				Logging.Info($"[ONVIF PTZ] ContinuousMove successful: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}");
				return new FailableReturn<bool>(true, new List<Exception>());
			}
			return moveRet;
		}

		/// <summary>
		/// Public wrapper for RelativeMove that handles exceptions consistently
		/// </summary>
		public async Task<FailableReturn<bool>> RelativeMove(IDevice device, PtzDirection direction, float pan, float tilt, float speed)
		{
			try
			{
				return await RelativeMoveInternal(device, direction, pan, tilt, speed);
			}
			catch (Exception ex)
			{
				Logging.Debug(ex);
				return new FailableReturn<bool>(false, new List<Exception> { ex });
			}
		}

		/// <summary>
		/// Internal implementation of RelativeMove with full logic
		/// </summary>
		private async Task<FailableReturn<bool>> RelativeMoveInternal(IDevice device, PtzDirection direction, float pan, float tilt, float speed)
		{
			// The steps run in a fixed order: emulation check, stop, profile token, coordinate
			// scaling, direction conversion, zoom support check and wrapper zoom conversion. After
			// those comes either the pulse emulation or the retried RelativeMove. Diagonal
			// emulation receives the raw pan and tilt, because it returns before scaling.
			TimeoutBudget budget = new TimeoutBudget(PtzOperationTimeoutSeconds);
			Logging.Info($"[ONVIF PTZ] RelativeMove started: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}, pan={pan}, tilt={tilt}, speed={speed}");

			if (device.DiscoveredDevice == null || device.DeviceCredentials == null)
			{
				Logging.Error("[ONVIF PTZ] Device information or credentials missing for RelativeMove");
				return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Device information or credentials missing") });
			}

			if (ShouldEmulateDiagonalMovement(device, direction))
			{
				Logging.Info($"[ONVIF PTZ] RelativeMove diagonal emulation started: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}, pan={pan}, tilt={tilt}, speed={speed}");
				return await ExecuteRelativeDiagonalEmulationAsync(device, direction, pan, tilt, speed);
			}

			// Arrêter d'abord les mouvements en cours pour éviter les conflits
			await CoreHelper.TryCatchLogAndIgnore(async () => await this.StopPtzMovementInternal(device, budget));

			FailableReturn<String> profileTokenResult = await GetProfileTokenAsync(device, budget.GetRemainingSeconds());
			if (profileTokenResult.Data == null)
			{
				Logging.Error("[ONVIF PTZ] Failed to get profile token for RelativeMove");
				return new FailableReturn<bool>(false, BuildProfileTokenFailureExceptions(profileTokenResult));
			}
			string profileToken = profileTokenResult.Data;

			IOnvifLibraryWrapper wrapper = GetWrapperForDevice(device);

			(float scaledPan, float scaledTilt) = PtzPanTiltCoordinateScaler.ScalePanTilt(device, pan, tilt);
			// Scaling happens before direction conversion, so the direction mapping sees
			// device-scaled pan and tilt.
			LogPanTiltCoordinateScalingIfNeeded(device, "RelativeMove", pan, tilt, scaledPan, scaledTilt);

			RelativeMoveDirectionComponents relativeComponents = ConvertDirectionToRelativeComponents(direction, scaledPan, scaledTilt, speed);
			// A direction the conversion does not support ends here with an
			// InvalidOperationException, after the stop has already been sent.
			if (!relativeComponents.IsSupported)
			{
				Logging.Warning($"[ONVIF PTZ] Unsupported PtzDirection for RelativeMove: {direction}");
				return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException($"Unsupported PtzDirection: {direction}") });
			}

			float relativePan = relativeComponents.Pan;
			float relativeTilt = relativeComponents.Tilt;
			float zoom = relativeComponents.Zoom;

			// Pour le zoom, vérifier le support du zoom AVANT de remapper.
			if (zoom != 0f)
			{
				bool? isZoomSupported = PtzCapabilitySupportResolver.GetEffectiveZoomSupport(device);
				// Only an explicit false rejects the move; a null answer lets the zoom go ahead.
				if (isZoomSupported == false)
				{
					Logging.Warning($"[ONVIF PTZ] RelativeMove zoom direction is not supported by this device: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}");
					return new FailableReturn<bool>(false, new List<Exception> { new InvalidOperationException("Zoom is not supported by this device") });
				}
			}

			// Le wrapper attend une valeur zoom dans sa propre convention (certains implémentent l'inversion interne).
			float wrapperZoom = GetWrapperZoomValue(device, zoom, nameof(RelativeMove));

			// This check comes after the zoom support check, so an unsupported zoom is rejected in
			// pulse emulation mode too. The pulse magnitude uses the unconverted zoom, not
			// wrapperZoom.
			if (GetPtzCommandEmulationMode(device) == PtzCommandEmulationMode.EmulateRelativeWithContinuous)
			{
				Logging.Info($"[ONVIF PTZ] RelativeMove is emulated via ContinuousMove pulse by device setting: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}, wrapper={wrapper.LibraryType}");
				// The pulse magnitude is the largest magnitude among pan, tilt, zoom and speed. For
				// example, pan 0.3, tilt -0.6, zoom 0 and speed 0.5 give 0.6.
				float pulseMagnitude = Math.Max(Math.Max(Math.Abs(relativePan), Math.Abs(relativeTilt)), Math.Max(Math.Abs(zoom), Math.Abs(speed)));
				return await ExecuteContinuousPulseEmulationAsync(device, wrapper, profileToken, direction, speed, pulseMagnitude, budget, nameof(RelativeMove));
			}

			// The wrapper receives the converted wrapperZoom, while pan and tilt are the scaled,
			// direction-mapped values.
			FailableReturn<bool> moveRet = await ExecutePtzCommandWithRetryAsync(
				timeoutSeconds => wrapper.RelativeMoveAsync(
					device.DiscoveredDevice,
					device.DeviceCredentials,
					profileToken,
					relativePan,
					relativeTilt,
					wrapperZoom,
					speed,
					timeoutSeconds),
				"RelativeMove",
				device.DiscoveredDevice?.IPAddress,
				budget);

			if (moveRet.Data == true)
			{
				Logging.Info($"[ONVIF PTZ] RelativeMove successful: ip={device.DiscoveredDevice?.IPAddress}, direction={direction}, pan={relativePan.ToStringInvariant()}, tilt={relativeTilt.ToStringInvariant()}, zoom={FormatPtzAxisValue(wrapperZoom)}");
				return new FailableReturn<bool>(true, new List<Exception>());
			}
			return moveRet;
		}

        /// <summary>
        /// Missing PtzSettings or a null mode both fall back to StandardPtzCommands.
        /// </summary>
        private static PtzCommandEmulationMode GetPtzCommandEmulationMode(IDevice device)
        {
            return device.PtzSettings?.PtzCommandEmulationMode ?? PtzCommandEmulationMode.StandardPtzCommands;
        }

        /// <summary>
        /// Returns false whenever PtzSettings is missing; otherwise it needs both the setting
        /// enabled and a diagonal direction.
        /// </summary>
        private static bool ShouldEmulateDiagonalMovement(IDevice device, PtzDirection direction)
        {
            return (device.PtzSettings?.IsDiagonalMovementEmulationEnabled ?? false)
                && PtzDiagonalMovementEmulationHelper.IsDiagonalDirection(direction);
        }

        /// <summary>
        /// Drops the sign and keeps the magnitude within ContinuousPulseEmulationMinSpeed to 1.
        /// Magnitudes below the minimum give ContinuousPulseEmulationDefaultSpeed rather than the
        /// minimum. For example, -0.5 gives 0.5 when 0.5 is at least the minimum, and 1.7 gives
        /// 1.0.
        /// </summary>
        private static float NormalizeContinuousPulseEmulationSpeed(float requestedSpeed)
        {
            float normalizedMagnitude = Math.Abs(requestedSpeed);
            if (normalizedMagnitude < ContinuousPulseEmulationMinSpeed)
            {
                return ContinuousPulseEmulationDefaultSpeed;
            }

            return Math.Clamp(normalizedMagnitude, ContinuousPulseEmulationMinSpeed, 1.0f);
        }
	}
}
