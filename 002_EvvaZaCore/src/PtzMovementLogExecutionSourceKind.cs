/*
 * Records who triggered a logged PTZ movement: user, sequence or system.
 */
namespace EvvaZa.Core;

public enum PtzMovementLogExecutionSourceKind
{
	ManualUser = 0,
	ActionSequence = 1,
	AutomaticSystem = 2,
}
