namespace EvvaZa.Core;

/// <summary>
/// Whether the last synchronization pass to a target storage succeeded.
/// </summary>
public interface ITargetStorageSynchronizationHealthService
{
    TargetStorageSynchronizationHealthState GetTargetStorageSynchronizationHealthState(Guid targetStorageIdentifier);
}
