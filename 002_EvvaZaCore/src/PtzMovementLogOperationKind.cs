/*
 * Kinds of PTZ operation that a movement log entry can record.
 */
namespace EvvaZa.Core;

public enum PtzMovementLogOperationKind
{
	ContinuousMove = 0,
	RelativeMove = 1,
	AbsoluteMove = 2,
	StopMovement = 3,
	FocusMove = 4,
	GoToPreset = 5,
	ReturnToHomePosition = 6,
}
