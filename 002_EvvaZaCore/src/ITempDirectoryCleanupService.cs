namespace EvvaZa.Core;

/// <summary>
/// Keeps the temp directory below its configured size (MaximumTempDirectorySize) by deleting the
/// oldest files; the player runtime starts it.
/// </summary>
public interface ITempDirectoryCleanupService : IDisposable
{
    void StartOperations();

    void EnforceLimit();

    void EnforceLimitIfDue();
}

/// <summary>
/// The deletion step of the temp directory cleanup, separate so it can be replaced.
/// </summary>
public interface ITempDirectoryFileDeletion
{
    void Delete(string filePath);
}
