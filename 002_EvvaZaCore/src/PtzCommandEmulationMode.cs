/*
 * Selects whether PTZ moves use standard ONVIF commands or emulate one movement type with the
 * other.
 */
using System.ComponentModel;

namespace EvvaZa.Core;

public enum PtzCommandEmulationMode
{
	[Description("Standard ONVIF PTZ Commands")]
	StandardPtzCommands = 0,

	[Description($"Emulate Relative Movements with Continuous Commands")]
	EmulateRelativeWithContinuous = 1,

	[Description($"Emulate Continuous Movements with Relative Commands")]
	EmulateContinuousWithRelative = 2,
}
