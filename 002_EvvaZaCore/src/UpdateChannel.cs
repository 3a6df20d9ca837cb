/*
 * Update channels; Release is zero and therefore the default value.
 */
namespace EvvaZa.Core
{
	public enum UpdateChannel
	{
		Release = 0,
		Test = 1
	}
}
