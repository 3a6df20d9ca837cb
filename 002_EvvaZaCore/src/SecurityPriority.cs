/*
 * Four priority levels whose values rise from Low 0 to Critical 3.
 */
namespace EvvaZa.Core
{
	public enum SecurityPriority
	{
		Low = 0,
		Medium = 1,
		High = 2,
		Critical = 3,
	}
}
