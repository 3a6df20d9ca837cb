namespace EvvaZa.Core;

public class TargetStorageFileProcess : ITargetStorageFileProcess
{
    public ITargetStorage TargetStorage { get; set; }

    public TargetStorageFileProcessState State { get; set; }

    public TargetStorageFileProcess(ITargetStorage targetStorage, TargetStorageFileProcessState state)
    {
        TargetStorage = targetStorage;
        State = state;
    }
}
