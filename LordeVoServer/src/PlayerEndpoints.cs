using System.Globalization;
using System.Runtime.InteropServices;
using EvvaZa.Core;
using LordeVo.Shared.Player;

namespace LordeVo.Server;

/// <summary>
/// The player's own routes: summary, refresh, settings, temp folder, backups, configuration
/// password, support data and config import.
/// </summary>
public static class PlayerEndpoints
{
    private const double BytesPerGiB = 1024d * 1024d * 1024d;

    public static void Map(RouteGroupBuilder api)
    {
        var player = api.MapGroup("player");
        player.MapGet("summary", () => new PlayerSummaryDto(
            PlayerRefresh.LastSuccessUtc,
            PlayerStorages.All().Count,
            PlayerCore.Runtime.Configuration.TargetStorageRecordingFiles.Count,
            PlayerCore.Runtime.Configuration.GetAllDevicesRecursively().Count(),
            PlayerRefresh.Status()));

        player.MapGet("refresh-status", PlayerRefresh.Status);
        player.MapPost("refresh", (bool? force) => PlayerRefresh.RefreshAsync(null, force ?? true));

        player.MapGet("settings", Settings);
        player.MapPut("settings", (UpdateSettingsRequest request) =>
        {
            var ini = PlayerCore.Ini;
            ini.DebugMode = request.DebugMode;
            ini.ExtendedLogging = request.ExtendedLogging;
            ini.GlobalUIScale = request.GlobalUiScale;
            ini.MaximumTempDirectorySize = request.MaximumTempSizeGiB;
            ini.RememberEncryptionPasswordInSession = request.RememberEncryptionPasswordInSession;
            ini.WebPlayerStorageAutoRefreshIntervalMinutes = request.StorageAutoRefreshIntervalMinutes;
            return Settings();
        });

        // The core's cleanup with a limit of 0 empties the temp folder; a file it can't delete stays.
        player.MapPost("settings/temp/clear", () => Try(() => ((TempDirectoryCleanupService)GlobalShelf.GetFromShelf<ITempDirectoryCleanupService>()).EnforceLimit(CoreHelper.TempDirectoryPath, 0)));

        player.MapGet("settings/backups", () => GlobalShelf.GetFromShelf<IConfigurationBackupService>()
            .GetValidBackups(PlayerCore.ConfigurationFilePath)
            .Select(backup => new PlayerBackupInfoDto(backup.FileName, backup.CreatedAtUtc,
                backup.CreatedAtUtc.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), backup.IsEncrypted))
            .ToList());

        player.MapPost("settings/backups/load", (LoadBackupRequestDto request) =>
        {
            ConfigurationBackupContent backup;
            try
            {
                backup = GlobalShelf.GetFromShelf<IConfigurationBackupService>().ReadValidatedBackup(PlayerCore.ConfigurationFilePath, request.FileName);
            }
            catch (FileNotFoundException)
            {
                return Results.NotFound();
            }

            if (backup.IsEncrypted && string.IsNullOrWhiteSpace(request.Password))
            {
                return Results.Ok(new PlayerActionResultDto(false, "The backup is encrypted and needs its password."));
            }

            return Results.Ok(Try(() => PlayerCore.ReplaceWith(backup.FilePath, request.Password)));
        });

        var configuration = player.MapGroup("settings/configuration");
        configuration.MapPost("encrypt", (ConfigurationPasswordRequestDto request) =>
        {
            if (PlayerCore.IsEncrypted || PlayerCore.IsInvalid)
            {
                return new PlayerActionResultDto(false, PlayerCore.IsInvalid ? "The configuration file is invalid." : "The configuration is already encrypted.");
            }

            if (string.IsNullOrWhiteSpace(request.Password))
            {
                return new PlayerActionResultDto(false, "A password is required.");
            }

            return Try(() =>
            {
                PlayerCore.Runtime.SetTransientConfigurationEncryptionPassword(request.Password);
                PlayerCore.Save();
            });
        });

        configuration.MapPost("change-password", (ChangeConfigurationPasswordRequestDto request) =>
        {
            if (!PlayerCore.IsEncrypted || string.IsNullOrWhiteSpace(request.NewPassword))
            {
                return new PlayerActionResultDto(false, PlayerCore.IsEncrypted ? "A new password is required." : "The configuration is not encrypted.");
            }

            return Try(() =>
            {
                PlayerCore.Unlock(request.CurrentPassword);
                PlayerCore.Runtime.SetTransientConfigurationEncryptionPassword(request.NewPassword);
                PlayerCore.Save();
            });
        });

        configuration.MapPost("remove-encryption", (ConfigurationPasswordRequestDto request) =>
        {
            if (!PlayerCore.IsEncrypted)
            {
                return new PlayerActionResultDto(false, "The configuration is not encrypted.");
            }

            return Try(() =>
            {
                PlayerCore.Unlock(request.Password);
                PlayerCore.Runtime.SetTransientConfigurationEncryptionPassword(null);
                PlayerCore.Save();
            });
        });

        configuration.MapPost("unlock", (UnlockConfigurationRequestDto request) =>
            PlayerCore.IsEncrypted
                ? Try(() => PlayerCore.Unlock(request.Password))
                : new PlayerActionResultDto(false, "The configuration is not encrypted."));

        player.MapGet("support-info", () => new SupportInfoDto(
            CoreHelper.Version,
            CoreHelper.GetPlatformString(),
            Environment.MachineName,
            Environment.UserName,
            PlayerCore.ConfigurationFilePath,
            CoreHelper.TempDirectoryPath,
            $"{RuntimeInformation.OSDescription}; {RuntimeInformation.FrameworkDescription}; {RuntimeInformation.ProcessArchitecture}"));

        player.MapGet("support-log-zip", async () =>
        {
            var zipPath = await Logging.CreateCompleteLogZipAsync(CoreHelper.GetNewTempFilePath(".zip"));
            if (zipPath is null)
            {
                return Results.Problem("The log archive could not be created.");
            }

            var stream = new FileStream(zipPath, FileMode.Open, FileAccess.Read, FileShare.Read, 81920, FileOptions.DeleteOnClose);
            return Results.File(stream, "application/zip", $"EvvaZaLogs_{DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture)}.zip");
        });
    }

    private static PlayerSettingsDto Settings()
    {
        var ini = PlayerCore.Ini;
        var tempPath = CoreHelper.TempDirectoryPath;
        var usedBytes = new DirectoryInfo(tempPath).EnumerateFiles("*", SearchOption.AllDirectories).Sum(file => file.Length);
        var limitGiB = ini.MaximumTempDirectorySize.Value;
        return new PlayerSettingsDto(
            ini.DebugMode,
            ini.ExtendedLogging,
            ini.GlobalUIScale,
            limitGiB,
            ini.RememberEncryptionPasswordInSession,
            ini.WebPlayerStorageAutoRefreshIntervalMinutes,
            PlayerCore.IsEncrypted,
            PlayerCore.IsLocked,
            PlayerCore.IsInvalid,
            tempPath,
            usedBytes / BytesPerGiB,
            limitGiB > 0 ? usedBytes / BytesPerGiB / limitGiB * 100 : 0);
    }

    /// <summary>
    /// A failing action (wrong password, unreadable file) becomes an unsuccessful result carrying
    /// the core's message.
    /// </summary>
    internal static PlayerActionResultDto Try(Action action)
    {
        try
        {
            action();
            return new PlayerActionResultDto(true);
        }
        catch (Exception exception)
        {
            Logging.Debug(exception);
            return new PlayerActionResultDto(false, exception is System.Security.Cryptography.CryptographicException ? "Wrong password." : exception.Message);
        }
    }
}
