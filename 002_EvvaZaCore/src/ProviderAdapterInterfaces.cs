using Microsoft.Graph.Models;

namespace EvvaZa.Core;

public interface IOneDriveAvailabilityAdapter
{
    /// <summary>
    /// Null when the drive reports no quota.
    /// </summary>
    Task<long?> GetQuotaTotalAsync();
}

public interface IOneDriveClientAdapter
{
    Task<string> GetDriveIdAsync();
    Task<string> GetRootIdAsync(string driveId);
    Task<IReadOnlyList<DriveItem>> GetChildrenAsync(string driveId, string itemId);
    Task<DriveItem?> CreateFolderAsync(string driveId, string parentId, DriveItem folder);
    Task<UploadSession?> CreateUploadSessionAsync(string driveId, string parentId, string fileName);
    Task<Stream?> DownloadFileAsync(string driveId, string fileId);
    Task DeleteFileAsync(string driveId, string fileId);
    Task<DriveItem?> UpdateFileAsync(string driveId, string fileId, DriveItem update);
}

public interface IOneDriveOAuthAdapter
{
    Task<OneDriveOAuthTokenResponse> RefreshAccessTokenAsync(string refreshToken);
}

public interface IOneDriveTransferAdapter
{
    Task<DriveItem?> UploadSmallFileAsync(string accessToken, string driveId, string folderId, string fileName, Stream stream);
    Task<DriveItem?> UploadLargeFileAsync(UploadSession uploadSession, Stream stream);
}

public interface ISftpClientAdapter : IDisposable
{
    bool IsConnected { get; }
    void Connect();
    void Disconnect();
    bool Exists(string path);
    void CreateDirectory(string path);
    void UploadFile(Stream input, string path);
    void DownloadFile(string path, Stream output);
    long GetFileSize(string path);
    void DeleteFile(string path);
    void RenameFile(string sourcePath, string destinationPath);
    IReadOnlyList<SftpRemoteItem> ListDirectory(string path);
}
