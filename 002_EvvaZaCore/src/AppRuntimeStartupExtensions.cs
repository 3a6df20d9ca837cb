using EvvaZa.Core;



namespace EvvaZa.Core
{
    /// <summary>
    /// Provides helpers for applying a loaded configuration snapshot during app startup.
    /// </summary>
    public static class AppRuntimeStartupExtensions
    {
        /// <summary>
        /// Applies the supplied configuration snapshot and transient startup password to the runtime host.
        /// </summary>
        public static void ApplyLoadedConfigurationForStartup(this IAppRuntime appRuntime, Configuration configuration, string serializedConfiguration)
        {
            // The password must be cleared before the state is set, so a password left from an
            // earlier encrypted load is not used to write the new snapshot.
            ArgumentNullException.ThrowIfNull(appRuntime);
            ArgumentNullException.ThrowIfNull(configuration);

            appRuntime.SetTransientConfigurationEncryptionPassword(null);
            // notifyStateChanged false sets the snapshot without raising StateChanged, so startup does
            // not immediately rewrite the file that was just read.
            appRuntime.ConfigurationStateHistory.ClearAndSetNewState(configuration, serializedConfiguration, notifyStateChanged: false);
        }
    }
}
