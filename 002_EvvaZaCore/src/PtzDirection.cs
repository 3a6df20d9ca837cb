/*
 * PTZ move directions including zoom in and out, each carrying an arrow or sign as its Description
 * text.
 */
using System.ComponentModel;

namespace EvvaZa.Core;

public enum PtzDirection
{
	[Description("⇑")]
	Up = 0,
	[Description("⇓")]
	Down = 1,
	[Description("⇐")]
	Left = 2,
	[Description("⇒")]
	Right = 3,
	[Description("⇖")]
	UpLeft = 4,
	[Description("⇗")]
	UpRight = 5,
	[Description("⇙")]
	DownLeft = 6,
	[Description("⇘")]
	DownRight = 7,
	[Description("+")]
	ZoomIn = 8,
	[Description("-")]
	ZoomOut = 9,
}
