/*
 * Night mode states; NotSupported is -1 and marked as the default.
 */
using System.ComponentModel;

namespace EvvaZa.Core;

public enum NightMode
{
	[DefaultValue(-1)]
	NotSupported = -1,
	Off = 0,
	On = 1,
	Auto = 2,
}
