/*
 * Abstracts a WebDAV client behind async calls: downloads return a WebDavDownloadResult, every
 * other operation returns a WebDavOperationResult, and the adapter is disposable.
 */
using System.IO;
using System.Threading.Tasks;

namespace EvvaZa.Core;

public interface IWebDavClientAdapter : System.IDisposable
{
	Task<WebDavOperationResult> PutFileAsync(string path, Stream content, string contentType);
	Task<WebDavOperationResult> PropfindAsync(string path, int timeoutSeconds);
	Task<WebDavOperationResult> MkcolAsync(string path);
	Task<WebDavOperationResult> DeleteAsync(string path);
	/// <summary>
	/// The overwrite flag decides whether an existing destination may be replaced.
	/// </summary>
	Task<WebDavOperationResult> MoveAsync(string sourcePath, string destinationPath, bool overwrite);
	Task<WebDavDownloadResult> GetFileAsync(string path);
}
