/*
 * Exposes UpdateHelper's synchronous version lookup through IUpdateVersionProvider, so callers can
 * depend on the interface. It holds no state.
 */
namespace EvvaZa.Core
{
    /// <summary>
    /// Provides update version information.
    /// </summary>
    public sealed class UpdateVersionProvider : IUpdateVersionProvider
    {
        /// <summary>
        /// Attempts to retrieve an available version from the server
        /// </summary>
        /// <param name="updateChannel">The update channel (Release or Test) to check</param>
        /// <returns>The available version string or null if unable to retrieve</returns>
        public string TryGetAvailableVersion(UpdateChannel updateChannel)
        {
            // Network failures come back as null, but an unknown channel still throws from
            // UpdateHelper.GetChannelVersionUrl.
            return UpdateHelper.TryGetAvailableVersion(updateChannel);
        }
    }
}
