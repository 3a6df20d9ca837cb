namespace EvvaZa.Core;

/// <summary>
/// The transport behind a target storage (a folder, FTP, SFTP, WebDAV, S3, cloud drives). Every call
/// takes its own timeout and reports failures in the returned exceptions rather than by throwing.
/// </summary>
public interface IStorageHandler
{
    /// <summary>
    /// Copies the local file <paramref name="source"/> to the relative path <paramref name="destination"/>.
    /// </summary>
    Task<FailableReturn<bool>> StoreFileAsync(string source, string destination, int timeoutInSeconds);

    Task<FailableReturn<bool>> IsStorageAvailableAsync(int timeoutInSeconds);

    Task<FailableReturn<Bytes>> GetUsedStorageAsync(int timeoutInSeconds);

    /// <summary>
    /// Deletes the files created before <paramref name="oldestPermittedCreationTime"/>.
    /// </summary>
    Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(DateTime oldestPermittedCreationTime, int timeoutInSeconds);

    /// <summary>
    /// Deletes the oldest files until at least <paramref name="storageSpaceToBeFreedUp"/> is freed.
    /// </summary>
    Task<FailableReturn<CleanupResult>> CleanupOldFilesAsync(Bytes storageSpaceToBeFreedUp, int timeoutInSeconds);

    Task<FailableReturn<IAsyncEnumerable<string>>> ListFilesAsync(int timeoutInSeconds);

    Task<FailableReturn<IAsyncEnumerable<(string FileName, Bytes FileSize)>>> ListFilesWithByteSizeAsync(int timeoutInSeconds);

    Task<FailableReturn<bool>> DownloadFileAsync(string fileName, string localTempPath, int timeoutInSeconds);

    Task<FailableReturn<Bytes>> GetFileSizeAsync(string fileName, int timeoutInSeconds);

    Task<FailableReturn<bool>> DeleteFileAsync(string fileName, int timeoutInSeconds);

    Task<FailableReturn<bool>> MoveFileAsync(string sourceFileName, string destinationFileName, int timeoutInSeconds);
}
