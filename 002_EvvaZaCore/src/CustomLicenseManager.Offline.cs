/*
 * Lets a machine without internet access be licensed. The offline machine exports a request
 * holding its device ID, name and version. A connected machine activates the key online and builds
 * a confirmation bound to that request's device ID. The offline machine then imports the
 * confirmation into LicenseConfirmationStore.
 */
using System;

namespace EvvaZa.Core
{
    public partial class CustomLicenseManager
    {
        public OfflineLicenseRequest CreateOfflineLicenseRequest(string computerNameOverride = null)
        {
            Logging.Step();

            string computerIdentifier = GetComputerID();
            // A null or whitespace override falls back to the machine name; any other override is
            // trimmed.
            string computerName = string.IsNullOrWhiteSpace(computerNameOverride)
                ? Environment.MachineName
                : computerNameOverride.Trim();

            if (string.IsNullOrWhiteSpace(computerName))
                computerName = Environment.MachineName;

            return OfflineLicenseRequest.Create(computerIdentifier, computerName, CoreHelper.Version);
        }

        public OfflineLicenseRequest ExportOfflineLicenseRequest(string destinationPath, string computerNameOverride = null)
        {
            Logging.Step();

            if (string.IsNullOrWhiteSpace(destinationPath))
                throw new ArgumentException("Destination path must be provided.", nameof(destinationPath));

            var request = CreateOfflineLicenseRequest(computerNameOverride);
            request.SaveToFile(destinationPath);
            return request;
        }

        public LicenseConfirmation GenerateOfflineLicenseConfirmation(LicenseKey key, OfflineLicenseRequest request)
        {
            Logging.Step();

            ArgumentNullException.ThrowIfNull(key);
            ArgumentNullException.ThrowIfNull(request);

            // The activation runs, and is counted, on the machine calling this. The confirmation
            // carries the requesting machine's device ID, so it passes offline validation only on
            // that machine.
            var expireDate = ActivateKeyOnline(key);
            return new LicenseConfirmation(request.DeviceId, expireDate, key.KeyString);
        }

        public LicenseConfirmation GenerateOfflineLicenseConfirmationFromFile(LicenseKey key, string requestFilePath)
        {
            Logging.Step();

            if (string.IsNullOrWhiteSpace(requestFilePath))
                throw new ArgumentException("Request file path must be provided.", nameof(requestFilePath));

            var request = OfflineLicenseRequest.LoadFromFile(requestFilePath);
            return GenerateOfflineLicenseConfirmation(key, request);
        }

        public void SaveOfflineLicenseConfirmation(LicenseConfirmation confirmation, string destinationPath)
        {
            Logging.Step();

            ArgumentNullException.ThrowIfNull(confirmation);

            if (string.IsNullOrWhiteSpace(destinationPath))
                throw new ArgumentException("Destination path must be provided.", nameof(destinationPath));

            confirmation.SaveToFile(destinationPath);
        }

        public virtual LicenseConfirmation ImportOfflineLicenseConfirmation(string fullLicensePath)
        {
            Logging.Step();

            if (string.IsNullOrWhiteSpace(fullLicensePath))
                throw new ArgumentException("Activation file path must be provided.", nameof(fullLicensePath));

            // A null load result becomes an exception so nothing empty reaches the store. A loaded
            // confirmation is stored as is, with no device or expiry check at import.
            var confirmation = LicenseConfirmation.LoadFromFile(fullLicensePath);
            if (confirmation == null)
                throw new InvalidOperationException("Activation file is invalid.");

            LicenseConfirmationStore.SaveConfirmation(confirmation);

            return confirmation;
        }
    }
}
