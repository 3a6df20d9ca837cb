
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvvaZa.Core;

/// <summary>
/// Holds statistics about cached PTZ capability entries.
/// </summary>
public class PtzCacheStatistics
{
	/// <summary>
	/// Gets or sets the total number of cached devices.
	/// </summary>
	public int TotalCachedDevices { get; set; }

	/// <summary>
	/// Gets or sets the number of PTZ-capable cached devices.
	/// </summary>
	public int PtzCapableDevices { get; set; }

	/// <summary>
	/// Gets or sets the number of zoom-capable cached devices.
	/// </summary>
	public int ZoomCapableDevices { get; set; }

	/// <summary>
	/// Gets or sets the number of focus-capable cached devices.
	/// </summary>
	public int FocusCapableDevices { get; set; }

	/// <summary>
	/// Gets or sets the number of valid cache entries.
	/// </summary>
	public int ValidCacheEntries { get; set; }

	/// <summary>
	/// Gets or sets the number of expired cache entries.
	/// </summary>
	public int ExpiredCacheEntries { get; set; }

	/// <summary>
	/// Gets or sets the timestamp of the oldest cache entry.
	/// </summary>
	public DateTime? OldestCacheEntry { get; set; }

	/// <summary>
	/// Gets or sets the timestamp of the newest cache entry.
	/// </summary>
	public DateTime? NewestCacheEntry { get; set; }
}

/// <summary>
/// Represents the result of PTZ capability detection for a device.
/// </summary>
public class PtzCapabilityDetectionResult
{
	/// <summary>
	/// Display name of the device. Used in detailed result views to distinguish multiple results.
	/// Independent of the preferred library type, which is selected programmatically.
	/// </summary>
	public string DeviceName { get; }

	/// <summary>
	/// Gets the results per wrapper type.
	/// </summary>
	public Dictionary<OnvifLibraryType, bool> WrapperResults { get; } = [];

	/// <summary>
	/// Gets the exceptions that occurred during detection.
	/// </summary>
	public List<Exception> Exceptions { get; } = [];

	/// <summary>
	/// Initializes a new instance of the <see cref="PtzCapabilityDetectionResult"/> class.
	/// </summary>
	/// <param name="deviceName">Optional display name of the device.</param>
	public PtzCapabilityDetectionResult(string deviceName = null)
	{
		// Null is allowed and kept as is; no fallback name is put in its place.
		this.DeviceName = deviceName;
	}

	/// <summary>
	/// Gets or sets a value indicating whether the device supports PTZ.
	/// </summary>
	public bool SupportsPtz { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the device supports zoom.
	/// </summary>
	public bool SupportsZoom { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the device supports focus.
	/// </summary>
	public bool SupportsFocus { get; set; }

	/// <summary>
	/// Gets or sets the preferred library type determined during detection.
	/// </summary>
	public OnvifLibraryType? PreferredLibraryType { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether the ONVIF endpoint was reachable at all.
	/// If false, detection could not connect to the device.
	/// </summary>
	public bool IsOnvifReachable { get; set; }

	/// <summary>
	/// Records the PTZ support status for a specific wrapper.
	/// </summary>
	/// <param name="libraryType">The wrapper type.</param>
	/// <param name="supportsPtz">Whether PTZ is supported.</param>
	public void RecordResult(OnvifLibraryType libraryType, bool supportsPtz)
	{
		// Indexer assignment so a repeated probe of the same wrapper overwrites its earlier
		// outcome instead of throwing on a duplicate key.
		this.WrapperResults[libraryType] = supportsPtz;

		if (supportsPtz)
		{
			// The first wrapper that reports PTZ support wins; later successes never replace it,
			// so the order of RecordResult calls decides the preferred wrapper.
			this.PreferredLibraryType ??= libraryType;
		}

		// Support is sticky: once any wrapper reports PTZ, a later false for another wrapper
		// cannot clear it. A result built only from false calls keeps SupportsPtz false and
		// PreferredLibraryType null.
		this.SupportsPtz |= supportsPtz;
	}

	/// <summary>
	/// Adds exceptions to the detection result.
	/// </summary>
	/// <param name="exceptions">Exceptions to add.</param>
	public void AddExceptions(params IEnumerable<Exception> exceptions)
	{
		// Appends in call order; earlier exceptions are kept. A null sequence throws from
		// AddRange.
		this.Exceptions.AddRange(exceptions);
	}
}

/// <summary>
/// Stores PTZ capability information for a device.
/// </summary>
public class PtzCapabilityInfo
{
	/// <summary>
	/// Gets or sets a value indicating whether PTZ is supported.
	/// </summary>
	public bool SupportsPtz { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether zoom is supported.
	/// </summary>
	public bool SupportsZoom { get; set; }

	/// <summary>
	/// Gets or sets a value indicating whether focus is supported.
	/// </summary>
	public bool SupportsFocus { get; set; }

	/// <summary>
	/// Gets or sets the device name.
	/// </summary>
	public string DeviceName { get; set; }

	/// <summary>
	/// Gets or sets the device model.
	/// </summary>
	public string DeviceModel { get; set; }

	/// <summary>
	/// Gets or sets the PTZ limits.
	/// </summary>
	public PtzLimits PtzLimits { get; set; }

	/// <summary>
	/// Gets or sets the supported PTZ spaces.
	/// </summary>
	public List<string> SupportedPtzSpaces { get; set; } = [];

	/// <summary>
	/// Gets or sets the preferred ONVIF wrapper type.
	/// </summary>
	public OnvifLibraryType? PreferredOnvifLibraryType { get; set; }

	/// <summary>
	/// Gets or sets the last time the capability was checked.
	/// </summary>
	public DateTime LastChecked { get; set; } = DateTime.UtcNow;
}

/// <summary>
/// Represents one wrapper row in the PTZ capability matrix UI.
/// </summary>
public sealed class PtzCapabilityMatrixRow
{
	/// <summary>
	/// Gets wrapper represented by this row.
	/// </summary>
	public OnvifLibraryType Wrapper { get; init; }

	/// <summary>
	/// Gets timestamp of last successful capability test for ordering, or <c>null</c> if wrapper has never been tested.
	/// </summary>
	public DateTime? TestedAtUtc { get; init; }

	/// <summary>
	/// Gets whether this wrapper is actively being tested right now.
	/// </summary>
	public bool IsCapabilityTestRunning { get; init; }

	/// <summary>
	/// Gets tri-state support for continuous move.
	/// </summary>
	public bool? SupportsContinuousMove { get; init; }

	/// <summary>
	/// Gets tri-state support for continuous diagonal move.
	/// </summary>
	public bool? SupportsContinuousDiagonal { get; init; }

	/// <summary>
	/// Gets tri-state support for relative move.
	/// </summary>
	public bool? SupportsRelativeMove { get; init; }

	/// <summary>
	/// Gets tri-state support for relative diagonal move.
	/// </summary>
	public bool? SupportsRelativeDiagonal { get; init; }

	/// <summary>
	/// Gets tri-state support for absolute move.
	/// </summary>
	public bool? SupportsAbsoluteMove { get; init; }

	/// <summary>
	/// Gets tri-state support for absolute diagonal move.
	/// </summary>
	public bool? SupportsAbsoluteDiagonal { get; init; }

	/// <summary>
	/// Gets tri-state support for zoom.
	/// </summary>
	public bool? SupportsZoom { get; init; }

	/// <summary>
	/// Gets tri-state support for step zoom.
	/// </summary>
	public bool? SupportsStepZoom { get; init; }

	/// <summary>
	/// Gets tri-state support for focus.
	/// </summary>
	public bool? SupportsFocus { get; init; }

	/// <summary>
	/// Gets tri-state support for step focus.
	/// </summary>
	public bool? SupportsStepFocus { get; init; }

	/// <summary>
	/// Gets tri-state support for night vision.
	/// </summary>
	public bool? SupportsNightVision { get; init; }
}

/// <summary>
/// Stores PTZ device settings persisted per camera.
/// </summary>
public class PtzDeviceSettings
{
	/// <summary>
	/// Minimum allowed move count for diagonal emulation.
	/// </summary>
	public const int DiagonalEmulationMinimumMoves = 2;

	/// <summary>
	/// Maximum allowed move count for diagonal emulation.
	/// </summary>
	public const int DiagonalEmulationMaximumMoves = 32;

	/// <summary>
	/// Default move count for diagonal emulation.
	/// </summary>
	public const int DiagonalEmulationDefaultMoves = 2;

	/// <summary>
	/// Default maximum retained PTZ movement log entries.
	/// </summary>
	public const int MovementLogDefaultMaxEntries = 32;

	/// <summary>
	/// Minimum accepted maximum retained PTZ movement log entries.
	/// </summary>
	public const int MovementLogMinimumEntries = 1;

	/// <summary>
	/// Maximum accepted maximum retained PTZ movement log entries.
	/// </summary>
	public const int MovementLogMaximumEntries = 10000;

	/// <summary>
	/// Default continuous move speed for camera movement controls.
	/// </summary>
	public const float DefaultMovementScaling = 1.0f;

	/// <summary>
	/// Gets or sets cached PTZ capability data.
	/// </summary>
	public PtzCapabilityInfo Capability { get; set; }

	/// <summary>
	/// Gets or sets optional UI/runtime override for zoom support.
	/// When <c>null</c>, zoom support is inferred from capability data.
	/// </summary>
	public bool? IsOnvifZoomSupportedOverride { get; set; }

	/// <summary>
	/// Gets or sets optional UI/runtime override for focus support.
	/// When <c>null</c>, focus support is inferred from capability data.
	/// </summary>
	public bool? IsOnvifFocusSupportedOverride { get; set; }

	/// <summary>
	/// Gets or sets the most recent camera-visual PTZ capability probe result.
	/// </summary>
	public PtzVisualCapabilityTestResult VisualCapabilityTestResult { get; set; }

	/// <summary>
	/// Gets or sets the list of camera-visual PTZ capability probe results per wrapper.
	/// </summary>
	public List<PtzVisualCapabilityTestResult> VisualCapabilityTestResultsByWrapper { get; set; } = [];

	/// <summary>
	/// Gets or sets the cached presets.
	/// </summary>
	public System.Collections.ObjectModel.ObservableCollection<PtzPresetInfo> Presets { get; set; } = [];

	/// <summary>
	/// Home preset token for this camera device. <c>null</c> means unset.
	/// </summary>
	public string HomePresetToken { get; set; }

	/// <summary>
	/// Whether horizontal movement controls are inverted for this camera device.
	/// </summary>
	public bool InvertHorizontalMovement { get; set; }

	/// <summary>
	/// Whether vertical movement controls are inverted for this camera device.
	/// </summary>
	public bool InvertVerticalMovement { get; set; }

	/// <summary>
	/// Gets or sets the persisted action sequences for this camera device.
	/// </summary>
	public System.Collections.ObjectModel.ObservableCollection<ActionSequence> ActionSequences { get; set; } = [];

	/// <summary>
	/// Gets or sets the persisted finite-window movement history for this camera device.
	/// The newest entry comes first.
	/// </summary>
	public ConcurrentObservableCollection<PtzMovementLogEntry> MovementLogEntries { get; set; } = [];

	/// <summary>
	/// Gets or sets continuous move speed used by camera movement controls.
	/// </summary>
	public float MovementScaling { get; set; } = DefaultMovementScaling;

	/// <summary>
	/// Continuous move speed amount (0.0 - 1.0). Separate from MovementScaling which controls diagonal emulation.
	/// </summary>
	public float ContinuousMoveSpeed { get; set; } = DefaultMovementScaling;

	/// <summary>
	/// Relative move distance amount (0.0 - 1.0). Separate from ContinuousMoveSpeed.
	/// </summary>
	public float RelativeMoveSpeed { get; set; } = DefaultMovementScaling;

	/// <summary>
	/// Relative move intensity amount (0.0 - 1.0). Separate from RelativeMoveSpeed.
	/// </summary>
	public float RelativeMovementIntensity { get; set; } = DefaultMovementScaling;

	/// <summary>
	/// Gets or sets pan for absolute movement emulation.
	/// </summary>
	public float AbsoluteMovePan { get; set; } = 0;

	/// <summary>
	/// Gets or sets tilt for absolute movement emulation.
	/// </summary>
	public float AbsoluteMoveTilt { get; set; } = 0;

	/// <summary>
	/// Gets or sets zoom for absolute movement emulation.
	/// </summary>
	public float AbsoluteMoveZoom { get; set; } = 0.5f;

	/// <summary>
	/// Gets or sets whether diagonal movement emulation is enabled.
	/// </summary>
	public bool IsDiagonalMovementEmulationEnabled { get; set; }

	/// <summary>
	/// Gets or sets maximum number of discrete moves for diagonal emulation.
	/// </summary>
	public int MaxDiagonalMovementEmulationMoves
	{
		get => this._maxDiagonalMovementEmulationMoves;
		set
		{
			// Every assignment passes through ClampMoveCount, including values read back during
			// deserialization, so stored out-of-range counts cannot reach the emulation code as
			// they are.
			this._maxDiagonalMovementEmulationMoves = PtzDiagonalMovementEmulationHelper.ClampMoveCount(value);
		}
	}

	/// <summary>
	/// Gets or sets command emulation behavior for this camera device.
	/// </summary>
	public PtzCommandEmulationMode PtzCommandEmulationMode { get; set; }

	/// <summary>
	/// Gets or sets the selected ONVIF wrapper type for PTZ operations.
	/// </summary>
	public OnvifLibraryType OnvifLibraryType { get; set; }

	/// <summary>
	/// The backing field skips the clamp, so its initial value must itself lie between
	/// DiagonalEmulationMinimumMoves and DiagonalEmulationMaximumMoves.
	/// </summary>
	private int _maxDiagonalMovementEmulationMoves = DiagonalEmulationDefaultMoves;
	/// <summary>
	/// Initialised to the default rather than zero, so a log filled before the limit is ever set
	/// keeps up to 32 entries instead of being trimmed to nothing.
	/// </summary>
	private int _movementLogMaxEntries = MovementLogDefaultMaxEntries;

	/// <summary>
	/// Gets or sets maximum number of PTZ movement log entries to keep. Oldest entries (by timestamp) are removed when over limit.
	/// </summary>
	public int MovementLogMaxEntries
	{
		get => this._movementLogMaxEntries;
		set
		{
			// Clamped to 1..10000: 0 or a negative value becomes 1, so the newest entry always
			// survives; 50000 becomes 10000.
			this._movementLogMaxEntries = ClampMovementLogEntryLimit(value);
			// Lowering the limit trims at once. Raising it restores nothing already dropped.
			this.TrimMovementLogEntries();
		}
	}

	/// <summary>
	/// Inserts a movement log entry at the front of the log and drops the oldest entries
	/// beyond the configured entry count.
	/// </summary>
	public void AddMovementLogEntry(PtzMovementLogEntry entry)
	{
		// Null entries are rejected before the insert, so the log never holds nulls.
		ArgumentNullException.ThrowIfNull(entry);
		// A serializer or caller may have set the collection to null; recreate it so Insert cannot
		// fail.
		this.MovementLogEntries ??= [];
		// Index 0 keeps the newest-first order that trimming depends on. Trimming removes from the
		// end, so an entry added out of order could outlive newer ones.
		this.MovementLogEntries.Insert(0, entry);
		// Trim after the insert: at the limit, adding one entry drops exactly the last one.
		this.TrimMovementLogEntries();
	}

	/// <summary>
	/// Runs after the serializer has filled the properties. A saved list longer than the saved
	/// limit is cut to size here, whichever property the serializer assigned first.
	/// </summary>
	[System.Runtime.Serialization.OnDeserialized]
	private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
	{
		this.MovementLogEntries ??= [];
		this.TrimMovementLogEntries();
	}

	private void TrimMovementLogEntries()
	{
		// Repeated here because the property setter can call this while the collection is still
		// null.
		this.MovementLogEntries ??= [];
		// Count is checked again on each pass, so a list of 40 with a limit of 32 loses its last 8
		// items one at a time.
		while (this.MovementLogEntries.Count > this.MovementLogMaxEntries)
		{
			// The tail holds the oldest entries only because every add inserts at the front. A
			// list assigned directly in another order will lose whatever happens to sit at the
			// end.
			this.MovementLogEntries.RemoveAt(this.MovementLogEntries.Count - 1);
		}
	}

	/// <summary>
	/// Clamps a persisted or edited movement-log limit to the supported finite range.
	/// </summary>
	public static int ClampMovementLogEntryLimit(int value)
	{
		// Math.Clamp returns the bound itself for out-of-range input and throws only if min
		// exceeds max, which the constants rule out.
		return Math.Clamp(value, MovementLogMinimumEntries, MovementLogMaximumEntries);
	}
}

/// <summary>
/// Stores PTZ limits for a device.
/// </summary>
public class PtzLimits
{
	/// <summary>
	/// Gets or sets the minimum pan limit.
	/// </summary>
	public float? PanMin { get; set; }

	/// <summary>
	/// Gets or sets the maximum pan limit.
	/// </summary>
	public float? PanMax { get; set; }

	/// <summary>
	/// Gets or sets the minimum tilt limit.
	/// </summary>
	public float? TiltMin { get; set; }

	/// <summary>
	/// Gets or sets the maximum tilt limit.
	/// </summary>
	public float? TiltMax { get; set; }

	/// <summary>
	/// Gets or sets the minimum zoom limit.
	/// </summary>
	public float? ZoomMin { get; set; }

	/// <summary>
	/// Gets or sets the maximum zoom limit.
	/// </summary>
	public float? ZoomMax { get; set; }
}

/// <summary>
/// Represents one stored PTZ movement log operation with metadata.
/// </summary>
public class PtzMovementLogEntry
{
	/// <summary>
	/// Gets or sets the unique entry identifier.
	/// </summary>
	public Guid Identifier { get; set; } = Guid.NewGuid();

	/// <summary>
	/// Gets or sets UTC timestamp when entry was created.
	/// </summary>
	public DateTimeOffset TimestampUtc { get; set; } = DateTimeOffset.UtcNow;

	/// <summary>
	/// Gets or sets execution source.
	/// </summary>
	public PtzMovementLogExecutionSourceKind ExecutionSourceKind { get; set; }

	/// <summary>
	/// Gets or sets sequence name for sequence-driven operations, when available.
	/// </summary>
	public string SequenceName { get; set; }

	/// <summary>
	/// Gets or sets requested operation kind.
	/// </summary>
	public PtzMovementLogOperationKind OperationKind { get; set; }

	/// <summary>
	/// Gets or sets whether operation reported success.
	/// </summary>
	public bool Succeeded { get; set; }

	/// <summary>
	/// Gets or sets failure reason when <see cref="Succeeded"/> is false.
	/// </summary>
	public string FailureReason { get; set; }

	/// <summary>
	/// Gets or sets PTZ direction for continuous and discrete movement operations.
	/// </summary>
	public PtzDirection? Direction { get; set; }

	/// <summary>
	/// Gets or sets focus direction for focus operations.
	/// </summary>
	public FocusDirection? FocusDirection { get; set; }

	/// <summary>
	/// Gets or sets normalized speed value (0..1), when applicable.
	/// </summary>
	public float? Speed { get; set; }

	/// <summary>
	/// Gets or sets pan component, when applicable.
	/// </summary>
	public float? Pan { get; set; }

	/// <summary>
	/// Gets or sets tilt component, when applicable.
	/// </summary>
	public float? Tilt { get; set; }

	/// <summary>
	/// Gets or sets zoom component, when applicable.
	/// </summary>
	public float? Zoom { get; set; }

	/// <summary>
	/// Gets or sets normalized relative-move distance, when applicable.
	/// </summary>
	public float? Distance { get; set; }

	/// <summary>
	/// Gets or sets preset name or preset token, when applicable.
	/// </summary>
	public string PresetNameOrToken { get; set; }
}

/// <summary>
/// Represents camera PTZ preset data with user naming support.
/// </summary>
public class PtzPresetInfo : Onvif.Core.Client.Common.PTZPreset
{
	/// <summary>
	/// Gets or sets user-facing preset name.
	/// </summary>
	public string UserGivenName { get; set; } = string.Empty;

	/// <summary>
	/// Gets or sets device preset token.
	/// </summary>
	public string Token { get; set; } = string.Empty;

	/// <summary>
	/// Gets or sets optional preset thumbnail file path for UI.
	/// </summary>
	public string ThumbnailPath { get; set; } = null;
}

/// <summary>
/// Holds progress for one camera-visual PTZ capability test sequence.
/// </summary>
public class PtzVisualCapabilityTestProgress
{
	/// <summary>
	/// Gets or sets number of completed probe cases.
	/// </summary>
	public int CompletedTests { get; set; }

	/// <summary>
	/// Gets or sets total number of probe cases.
	/// </summary>
	public int TotalTests { get; set; }

	/// <summary>
	/// Gets or sets the probe case currently running, or <c>null</c> before the first probe begins.
	/// </summary>
	public PtzVisualTestCaseKey? CurrentTestCaseKey { get; set; }

	/// <summary>
	/// Gets or sets the probe case that just finished, or <c>null</c> at the pre/post snapshot steps.
	/// </summary>
	public PtzVisualTestCaseResult CompletedTestResult { get; set; }
}
