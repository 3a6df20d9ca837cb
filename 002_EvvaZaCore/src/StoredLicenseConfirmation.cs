namespace EvvaZa.Core;

/// <summary>
/// A licence confirmation together with the file it was loaded from.
/// </summary>
public sealed record StoredLicenseConfirmation(LicenseConfirmation Confirmation, string StoragePath);
