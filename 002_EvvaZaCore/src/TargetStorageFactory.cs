namespace EvvaZa.Core;

public interface ITargetStorageFactory
{
    ITargetStorage Create(IStorageHandler storageHandler);
}

public class TargetStorageFactory : ITargetStorageFactory
{
    public ITargetStorage Create(IStorageHandler storageHandler)
    {
        Logging.Debug($"{GetType().Name}.Create started - StorageHandler: {storageHandler?.GetType().Name}");
        TargetStorage targetStorage = new(storageHandler!);
        Logging.Debug($"{GetType().Name}.Create completed - Created TargetStorage with ID: {targetStorage.Identifier}");
        return targetStorage;
    }
}
