/*
 * Keeps license confirmations on disk, one encrypted file per key, and serializes every public
 * operation on SyncRoot. Reads, saves and removals log and swallow failures, returning an empty
 * list or false rather than throwing. LoadAllUnsafe does the shared reading and is called only
 * while the lock is held.
 */
namespace EvvaZa.Core;

public static class LicenseConfirmationStore
{
    public static IReadOnlyList<StoredLicenseConfirmation> LoadAll()
    {
        using (LockHelper.Enter(SyncRoot, true))
        {
            return LoadAllUnsafe();
        }
    }

    public static void SaveConfirmation(LicenseConfirmation confirmation)
    {
        // This check runs before locking, so a null argument throws instead of being logged and
        // swallowed like the failures below.
        if (confirmation == null)
        {
            throw new ArgumentNullException(nameof(confirmation));
        }

        using (LockHelper.Enter(SyncRoot, true))
        {
            try
            {
                // The path depends only on the key, so saving a second confirmation for the same
                // key overwrites the first.
                var filePath = LicenseConfirmationConstants.GetLicenseConfirmationFilePath(confirmation.LicenseKey);
                TryEnsureDirectory(filePath);
                confirmation.SaveToFile(filePath);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }
        }
    }

    public static bool RemoveConfirmation(string licenseKey)
    {
        if (string.IsNullOrWhiteSpace(licenseKey))
        {
            return false;
        }

        using (LockHelper.Enter(SyncRoot, true))
        {
            try
            {
                return TryDeleteFile(LicenseConfirmationConstants.GetLicenseConfirmationFilePath(licenseKey));
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }

            return false;
        }
    }

    /// <summary>
    /// Deletes whichever confirmation LoadAllUnsafe lists first. That order follows directory
    /// enumeration, so which key gets removed is not fixed.
    /// </summary>
    public static bool RemoveFirst()
    {
        using (LockHelper.Enter(SyncRoot, true))
        {
            try
            {
                var stored = LoadAllUnsafe()
                    .FirstOrDefault();

                if (stored == null)
                {
                    return false;
                }

                return TryDeleteFile(stored.StoragePath);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }

            return false;
        }
    }

    /// <summary>
    /// Takes no lock itself. A file that fails to read or decrypt is logged and skipped, so the
    /// remaining files still load.
    /// </summary>
    private static List<StoredLicenseConfirmation> LoadAllUnsafe()
    {
        var results = new List<StoredLicenseConfirmation>();
        foreach (var filePath in LicenseConfirmationConstants.EnumerateConfirmationFiles())
        {
            try
            {
                var confirmation = LicenseConfirmation.LoadFromFile(filePath);
                if (confirmation == null)
                {
                    continue;
                }

                results.Add(new StoredLicenseConfirmation(confirmation, filePath));
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }
        }

        // Keys that differ only in case hash to different files, but case-insensitive grouping
        // keeps only the first record for each key. For example, files for abcd-... and ABCD-...
        // yield one entry.
        return results
            .GroupBy(record => record.Confirmation.LicenseKey, StringComparer.OrdinalIgnoreCase)
            .Select(group => group.First())
            .ToList();
    }

    private static void TryEnsureDirectory(string filePath)
    {
        var directory = Path.GetDirectoryName(filePath);
        if (string.IsNullOrWhiteSpace(directory))
        {
            return;
        }

        Directory.CreateDirectory(directory);
    }

    /// <summary>
    /// Returns true only when the file existed and was deleted. A missing file or a failed delete
    /// gives false.
    /// </summary>
    private static bool TryDeleteFile(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
                return true;
            }
        }
        catch (Exception ex)
        {
            Logging.Debug(ex);
            Logging.Error(ex);
        }

        return false;
    }

    private static readonly object SyncRoot = new();
}
