using EvvaZa.Core;

namespace LordeVo.Server;

/// <summary>
/// The core as the web player runs it: Player runtime, core services, and the configuration file
/// at CoreHelper.DefaultConfigurationFilePath, which may be plain, encrypted (locked until the
/// password is given) or invalid.
/// </summary>
public static class PlayerCore
{
    private static readonly object SaveLock = new();

    /// <summary>
    /// The kind of the configuration file as last read or written; Plain when there is no file.
    /// </summary>
    public static ConfigurationFileKind FileKind { get; private set; } = ConfigurationFileKind.Plain;

    public static IAppRuntime Runtime => GlobalShelf.GetFromShelf<IAppRuntime>();

    public static IIniConfiguration Ini => GlobalShelf.GetFromShelf<IIniConfiguration>();

    public static string ConfigurationFilePath => CoreHelper.DefaultConfigurationFilePath;

    public static bool IsEncrypted => FileKind == ConfigurationFileKind.Encrypted;

    /// <summary>
    /// An encrypted file stays locked until its password has been given in this process.
    /// </summary>
    public static bool IsLocked => IsEncrypted && string.IsNullOrWhiteSpace(Runtime.GetTransientConfigurationEncryptionPassword());

    public static bool IsInvalid => FileKind == ConfigurationFileKind.Invalid;

    /// <summary>
    /// Starts the core the way the CLI does, in the Player runtime with the platform helper, and
    /// loads the configuration.
    /// </summary>
    public static void Start()
    {
        AppRuntime.AppRuntimeType = AppRuntimeType.Player;
        // InitializeCore initializes the platform helper registered before it (ffmpeg for exports).
        if (!GlobalShelf.TryGetFromShelf<IPlatformHelper>(out var platformHelper) || platformHelper is null)
        {
            GlobalShelf.AddOrUpdateShelf<IPlatformHelper>(new StorageOAuthEndpoints.BrowserPlatformHelper(new PlatformHelper()));
        }

        CoreInitializer.InitializeCore(waitForInitialization: true);
        LoadConfiguration();
    }

    /// <summary>
    /// A plain file is applied at once; an encrypted one waits for Unlock; an invalid one is left
    /// on disk untouched.
    /// </summary>
    public static void LoadConfiguration()
    {
        if (!File.Exists(ConfigurationFilePath))
        {
            FileKind = ConfigurationFileKind.Plain;
            return;
        }

        var content = File.ReadAllText(ConfigurationFilePath);
        FileKind = ConfigurationFileSerializer.DetectAndDeserializePlain(content, out var configuration);
        if (configuration != null)
        {
            Runtime.ApplyLoadedConfigurationForStartup(configuration, content);
        }
    }

    /// <summary>
    /// Loads the encrypted file with the password; throws when the password does not open it.
    /// </summary>
    public static void Unlock(string password)
    {
        Runtime.ClearStatesAndLoadEncryptedConfiguration(ConfigurationFilePath, password);
        FileKind = ConfigurationFileKind.Encrypted;
    }

    /// <summary>
    /// Throws when the password does not open the configuration file.
    /// </summary>
    public static void VerifyPassword(string password)
    {
        ConfigurationFileSerializer.LoadEncryptedFromFile(ConfigurationFilePath, password);
    }

    /// <summary>
    /// Writes the configuration with the runtime's password (encrypted when one is held) and a
    /// backup beside it, as AppRuntime does on a state change, also for an empty configuration.
    /// </summary>
    public static void Save()
    {
        lock (SaveLock)
        {
            var runtime = Runtime;
            var password = string.IsNullOrWhiteSpace(runtime.Configuration.ConfigurationEncryptionPassword)
                ? runtime.GetTransientConfigurationEncryptionPassword()
                : runtime.Configuration.ConfigurationEncryptionPassword;
            var content = ConfigurationFileSerializer.Serialize(runtime.Configuration, password);
            ConfigurationFileSerializer.WriteTextAtomically(ConfigurationFilePath, content);
            new BackupStrategy(Path.GetDirectoryName(ConfigurationFilePath) ?? string.Empty)
                .SaveBackup(content, Path.GetFileName(ConfigurationFilePath));
            FileKind = ConfigurationFileSerializer.Detect(content);
        }
    }

    /// <summary>
    /// Replaces the configuration with the given file (a backup or an import), as the core's
    /// migration service does, and notes its kind.
    /// </summary>
    public static void ReplaceWith(string sourceFilePath, string? password)
    {
        ConfigurationFileMigrationService.ImportAndOverwriteCurrentConfiguration(sourceFilePath, password);
        FileKind = ConfigurationFileSerializer.Detect(File.ReadAllText(ConfigurationFilePath));
    }
}
