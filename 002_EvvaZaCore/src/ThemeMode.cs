/*
 * Theme choices; Light is zero and therefore the enum's default value.
 */
namespace EvvaZa.Core
{
	public enum ThemeMode
	{
		Light = 0,
		Dark = 1,
		System = 2
	}
}
