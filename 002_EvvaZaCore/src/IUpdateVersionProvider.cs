namespace EvvaZa.Core;

/// <summary>
/// Gives the version that an update channel offers, or null when it can't be had.
/// </summary>
public interface IUpdateVersionProvider
{
    string TryGetAvailableVersion(UpdateChannel updateChannel);
}
