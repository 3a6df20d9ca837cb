namespace EvvaZa.Core;

/// <summary>
/// A stored file that came from a recording's temp folder.
/// </summary>
public interface ITempFilePathIdentifier
{
}

/// <summary>
/// A stored folder that came from a recording's temp folder.
/// </summary>
public interface ITempFolderPathIdentifier
{
}
