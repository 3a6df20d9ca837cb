/*
 * Immutable description of a license key's validity period and activation counts.
 */
namespace EvvaZa.Core;

public class LicenseInfo
{
    /// <summary>
    /// Stores ExpiresAt as given, without checking it against CreatedAt plus ValidFor. The other
    /// constructor derives it instead: validFor 30 puts ExpiresAt 30 days after createdAt, and a
    /// negative value puts it before createdAt.
    /// </summary>
    public LicenseInfo(LicenseKey licenseKey, DateTime createdAt, DateTime expiresAt, int timesActivated,
        int timesActivatedMax, DateTime? updatedAt, int validFor)
    {
        LicenseKey = licenseKey;
        CreatedAt = createdAt;
        ExpiresAt = expiresAt;
        TimesActivated = timesActivated;
        TimesActivatedMax = timesActivatedMax;
        UpdatedAt = updatedAt;
        ValidFor = validFor;
    }

    // Computes ExpiresAt as createdAt plus validFor days.
    public LicenseInfo(LicenseKey licenseKey, DateTime createdAt, int timesActivated, int timesActivatedMax,
        DateTime? updatedAt, int validFor)
        : this(licenseKey, createdAt, createdAt.AddDays(validFor), timesActivated, timesActivatedMax, updatedAt,
            validFor)
    {
    }

    public DateTime CreatedAt { get; }

    public DateTime ExpiresAt { get; }

    public LicenseKey LicenseKey { get; }

    public int TimesActivated { get; }

    public int TimesActivatedMax { get; }

    public DateTime? UpdatedAt { get; }

    public int ValidFor { get; }
}
