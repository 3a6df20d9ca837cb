/*
 * PTZ operation kinds, including zoom, focus, night vision and step variants.
 */
namespace EvvaZa.Core;

public enum PtzVisualOperationType
{
	ContinuousMove = 0,
	RelativeMove = 1,
	AbsoluteMove = 2,
	Zoom = 3,
	Focus = 4,
	NightVision = 5,
	StepZoom = 6,
	StepFocus = 7,
}
