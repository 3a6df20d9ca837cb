namespace EvvaZa.Core;

/// <summary>
/// How far a stored file got on its way to one target storage.
/// </summary>
public interface ITargetStorageFileProcess
{
    ITargetStorage TargetStorage { get; set; }

    TargetStorageFileProcessState State { get; set; }
}
