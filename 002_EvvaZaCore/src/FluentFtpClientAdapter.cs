/*
 * Puts FluentFTP's AsyncFtpClient behind IFtpClientAdapter. The constructor sets host,
 * credentials, data-connection mode, encryption and keep-alive. ConfigureTimeouts adjusts the
 * timeouts afterwards, and ConnectAsync opens the session that the other operations use. Listing
 * results are turned into FtpRemoteItem, so callers never handle FluentFTP types. Most methods
 * forward directly, and library exceptions pass through unchanged.
 */
using System.Net;
using System.Net.Security;
using FluentFTP;

namespace EvvaZa.Core;

/// <summary>
/// Library-independent listing entry; Size and Modified are requested through the Size and Modified
/// flags of FtpListingMode.
/// </summary>
public sealed class FtpRemoteItem
{
    public required string Name { get; init; }
    public required string FullName { get; init; }
    public required FtpRemoteItemType Type { get; init; }
    public long Size { get; init; }
    public DateTime Modified { get; init; }
}

public sealed class FluentFtpClientAdapter : IFtpClientAdapter, IDisposable
{
    private readonly AsyncFtpClient _client;

    /// <summary>
    /// The SecretString password is turned into a plain string only to build the NetworkCredential.
    /// </summary>
    public FluentFtpClientAdapter(string host, int port, string user, SecretString password, bool usePassiveMode, bool enableSsl, bool ignoreSslErrors)
    {
        this._client = new AsyncFtpClient
        {
            Host = host,
            Port = port,
            Credentials = new System.Net.NetworkCredential(user, (string)password),
        };
        // Passive mode forces PASV; otherwise AutoPassive lets FluentFTP choose among the passive
        // variants.
        this._client.Config.DataConnectionType = usePassiveMode ? FtpDataConnectionType.PASV : FtpDataConnectionType.AutoPassive;
        // Explicit mode upgrades the plain control connection to TLS after connecting, rather than
        // using a separate implicit-TLS port.
        this._client.Config.EncryptionMode = enableSsl ? FtpEncryptionMode.Explicit : FtpEncryptionMode.None;
        this._client.Config.SocketKeepAlive = true;
        if (ignoreSslErrors)
        {
            // With ignoreSslErrors set, every server certificate is accepted, whatever the
            // validation result.
            _client.ValidateCertificate += (_, e) => e.Accept = true;
        }
    }

    public bool IsConnected => this._client.IsConnected;

    public void ConfigureTimeouts(int timeoutSeconds)
    {
        // Zero or negative values leave all four timeouts at their current settings.
        if (timeoutSeconds <= 0)
        {
            return;
        }

        // The seconds are capped before multiplying so the product stays within int. For example,
        // 3,000,000 seconds is capped to 2,147,483, giving 2,147,483,000 ms.
        var timeoutMilliseconds = Math.Min(timeoutSeconds, int.MaxValue / 1000) * 1000;
        this._client.Config.ConnectTimeout = timeoutMilliseconds;
        this._client.Config.ReadTimeout = timeoutMilliseconds;
        this._client.Config.DataConnectionConnectTimeout = timeoutMilliseconds;
        this._client.Config.DataConnectionReadTimeout = timeoutMilliseconds;
    }

    public Task ConnectAsync(CancellationToken cancellationToken)
    {
        return this._client.Connect(cancellationToken);
    }

    public Task DisconnectAsync(CancellationToken cancellationToken)
    {
        return this._client.Disconnect(cancellationToken);
    }

    public Task CreateDirectoryAsync(string remotePath, CancellationToken cancellationToken)
    {
        // With force true, missing parent directories are also created.
        return this._client.CreateDirectory(remotePath, force: true, cancellationToken);
    }

    public async Task UploadStreamAsync(Stream stream, string remotePath, CancellationToken cancellationToken)
    {
        // An existing remote file is overwritten. Because createRemoteDir is false, the target
        // directory must already exist, for example from an earlier CreateDirectoryAsync call.
        await this._client.UploadStream(stream, remotePath, FtpRemoteExists.Overwrite, createRemoteDir: false, token: cancellationToken);
    }

    public async Task<IReadOnlyList<FtpRemoteItem>> GetListingAsync(string remotePath, FtpListingMode mode, CancellationToken cancellationToken)
    {
        var items = await this._client.GetListing(remotePath, TranslateListingMode(mode), cancellationToken);
        return items.Select(item => new FtpRemoteItem
        {
            Name = item.Name,
            FullName = item.FullName,
            Type = item.Type switch
            {
                FtpObjectType.File => FtpRemoteItemType.File,
                FtpObjectType.Directory => FtpRemoteItemType.Directory,
                _ => FtpRemoteItemType.Other,
            },
            Size = item.Size,
            Modified = item.Modified,
        }).ToList();
    }

    public Task DeleteFileAsync(string remotePath, CancellationToken cancellationToken)
    {
        return this._client.DeleteFile(remotePath, cancellationToken);
    }

    public async Task DownloadFileAsync(string localPath, string remotePath, CancellationToken cancellationToken)
    {
        // An existing local file is resumed rather than replaced, and the download is not verified
        // afterwards.
        await this._client.DownloadFile(localPath, remotePath, FtpLocalExists.Resume, FtpVerify.None, null, cancellationToken);
    }

    public Task<long> GetFileSizeAsync(string remotePath, long defaultValue, CancellationToken cancellationToken)
    {
        // Returns defaultValue when the server cannot report a size.
        return this._client.GetFileSize(remotePath, defaultValue, cancellationToken);
    }

    public Task MoveFileAsync(string sourcePath, string destinationPath, CancellationToken cancellationToken)
    {
        // An existing destination file is overwritten.
        return this._client.MoveFile(sourcePath, destinationPath, FtpRemoteExists.Overwrite, cancellationToken);
    }

    public void Dispose()
    {
        this._client.Dispose();
    }

    private static FtpListOption TranslateListingMode(FtpListingMode mode)
    {
        // Starts from Auto so FluentFTP chooses the listing command, then adds one option per
        // flag. For example, Recursive|Size gives Auto|Recursive|Size.
        var options = FtpListOption.Auto;
        if (mode.HasFlag(FtpListingMode.Recursive))
        {
            options |= FtpListOption.Recursive;
        }

        if (mode.HasFlag(FtpListingMode.Size))
        {
            options |= FtpListOption.Size;
        }

        if (mode.HasFlag(FtpListingMode.Modified))
        {
            options |= FtpListOption.Modify;
        }

        return options;
    }
}
