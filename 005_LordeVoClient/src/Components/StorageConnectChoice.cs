namespace LordeVo.Client.Components;

/// <summary>
/// The option StorageAddDialog returns: a manually configured handler or one of the cloud
/// providers connected through OAuth.
/// </summary>
public enum StorageConnectChoice
{
    Manual,
    Dropbox,
    GoogleDrive,
    OneDrive
}
