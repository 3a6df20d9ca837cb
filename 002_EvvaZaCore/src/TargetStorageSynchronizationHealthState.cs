/*
 * Synchronization health; Unknown is zero, so it is the default value.
 */
namespace EvvaZa.Core;

public enum TargetStorageSynchronizationHealthState
{
	Unknown = 0,
	Succeeded = 1,
	Failed = 2,
}
