namespace EvvaZa.Core;

/// <summary>
/// A place recordings are copied to (a folder, FTP, SFTP, WebDAV, S3, cloud drives).
/// </summary>
public interface ITargetStorage : IHierarchyNode, IIsEnabled
{
    string Name { get; set; }

    IStorageHandler? StorageHandler { get; set; }
}
