/*
 * Result of a cleanup run: whether it succeeded and how many files it deleted, defaulting to zero.
 */
namespace EvvaZa.Core;

public class CleanupResult
{
    public int DeletedFilesCount { get; set; }

    public bool Success { get; set; }

    public CleanupResult(bool success, int deletedFilesCount = 0)
    {
        this.Success = success;
        this.DeletedFilesCount = deletedFilesCount;
    }
}
