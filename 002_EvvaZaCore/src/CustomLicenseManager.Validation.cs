/*
 * Checks stored license confirmations offline and license keys online. Offline checks compare each
 * confirmation's device ID with GetComputerID and its expiry with the current UTC time. The online
 * path validates the key, asks the usage service whether this device may take a slot, and then
 * fetches license metadata. When the service gives no usable answer, the online helpers mostly log
 * the error and answer true, so a lost connection alone does not reject a license.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvvaZa.Core
{
    public partial class CustomLicenseManager
    {
        public LicenseConfirmation CheckIfLicenseConfirmationFileExistsAndValidOffline()
        {
            Logging.Step();

            // Confirmations are tried in store order and the first valid one is returned. Only
            // when none passes is the last failure rethrown; an empty store returns null.
            Exception lastIssue = null;
            foreach (var storedConfirmation in LicenseConfirmationStore.LoadAll())
            {
                try
                {
                    ValidateConfirmationOffline(storedConfirmation.Confirmation);
                    return storedConfirmation.Confirmation;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    lastIssue = ex;
                }
            }

            if (lastIssue != null)
                throw lastIssue;

            return null;
        }

        public bool TryGetValidLicenseConfirmation(out LicenseConfirmation? confirmation)
        {
            Logging.Step();

            confirmation = null;
            try
            {
                // A null result from an empty store and any exception from the offline check both
                // become false.
                confirmation = CheckIfLicenseConfirmationFileExistsAndValidOffline();
                return confirmation != null;
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                confirmation = null;
                return false;
            }
        }

        public bool TryGetValidLicenseConfirmations(out IReadOnlyList<LicenseConfirmation>? confirmations)
        {
            Logging.Step();

            var validConfirmations = new List<LicenseConfirmation>();
            var issues = new List<Exception>();

            // Every stored confirmation is checked here. Errors are logged only when none passed,
            // and the out list is set even when it is empty.
            foreach (var storedConfirmation in LicenseConfirmationStore.LoadAll())
            {
                try
                {
                    ValidateConfirmationOffline(storedConfirmation.Confirmation);
                    validConfirmations.Add(storedConfirmation.Confirmation);
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    issues.Add(ex);
                }
            }

            confirmations = validConfirmations;
            if (validConfirmations.Count > 0)
                return true;

            foreach (var issue in issues)
                Logging.Error(issue);

            return false;
        }

        private static void ValidateConfirmationOffline(LicenseConfirmation confirmation)
        {
            // Device IDs compare ignoring case. Expiry uses >=, so a confirmation is already
            // invalid at the exact expiry instant, which ActivateKeyOnline still accepts.
            if (!string.Equals(GetComputerID(), confirmation.DeviceID, StringComparison.OrdinalIgnoreCase))
                throw new LicenseConfirmationDeviceIdDoesNotMatchWithTheCurrentOneException();

            if (DateTime.UtcNow >= confirmation.ExpireDate)
                throw new LicenseKeyAlreadyExpiredException();
        }

        public LicenseInfo CheckIfLicenseConfirmationIsValidOnline(LicenseConfirmation confirmation)
        {
            Logging.Step();

            var key = new LicenseKey(confirmation.LicenseKey);

            int? daysUntilLicenseExpires = null;
            CoreHelper.TryCatchLogAndIgnore(() =>
            {
                // Gives whole days left, truncated and clamped at zero: 2.7 days left gives 2, and
                // an expired confirmation gives 0. A failure leaves the value null, and null is
                // passed on.
                daysUntilLicenseExpires = Math.Max(0, (int)(confirmation.ExpireDate - DateTime.UtcNow).TotalDays);
            });

            if (!IsKeyValidByOnline(key))
                throw new LicenseKeyIsNotValidByCheck();

            // The slot check and the metadata fetch run only after the key has validated.
            // FetchLicenseInfoOnline can return null, so callers may receive null.
            if (!CanReserveLicenseSlotOnline(key, daysUntilLicenseExpires: daysUntilLicenseExpires))
                throw new LicenseKeyIsCurrentlyAlreadyInUseByMultipleDevice();

            return FetchLicenseInfoOnline(key);
        }

        public bool CanReserveLicenseSlotOnline(LicenseKey key, string? computerIdentifier = null, int? daysUntilLicenseExpires = null)
        {
            Logging.Step();

            try
            {
                // Key and device ID are sent only as lowercase MD5 hashes. A blank identifier
                // falls back to this machine's ID.
                var hashedLicenseKey = ChecksumHelper.GetCalculatedMD5(key.KeyString).ToLowerInvariant();
                var hashedComputerID = ChecksumHelper.GetCalculatedMD5(string.IsNullOrWhiteSpace(computerIdentifier) ? GetComputerID() : computerIdentifier).ToLowerInvariant();

                var Request = WebHelper.CreateWebRequest(
                    WebConstants.GetLicenseUsageLoginURL(
                        hashedLicenseKey,
                        hashedComputerID,
                        GetUserMD5Hash(),
                        CoreHelper.Version,
                        LicenseKey.GetMaxConcurrentlyUsers(key.KeyString),
                        daysUntilLicenseExpires));

                var response = WebHelper.GetResponse(Request);
                if (response == null)
                    throw new WebServiceCanNotBeReachedException();

                // Only this marker text, in any case, denies the slot; any other non-null body
                // grants it.
                if (response.IndexOf("This is NOT fine.", StringComparison.OrdinalIgnoreCase) >= 0)
                    return false;

                return true;
            }
            catch (Exception ex) 
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                return true;
            }
        }

        [Obsolete("Use CanReserveLicenseSlotOnline instead.")]
        public bool IsKeyIsCurrentlyNotInUseByAnotherDeviceByOnline(LicenseKey key, string? computerID = null, int? daysUntilLicenseExpires = null)
        {
            return CanReserveLicenseSlotOnline(key, computerID, daysUntilLicenseExpires);
        }

        public bool IsKeyValidByOnline(LicenseKey key)
        {
            Logging.Step();

            try
            {
                var request = WebHelper.CreateWebRequest($"https://licensing.example/wp-json/lmfwc/v2/licenses/validate/{key.KeyString}");
                request.Headers.Add(HttpRequestHeader.Authorization, "Basic " + (string)WebConstants.LicenseWebAPIKey);

                var serverResponse = WebHelper.GetResponse(request);

                if (serverResponse != null)
                {
                    // A body containing "success" counts as valid, then the key is checked again
                    // for expiry through fetched metadata. Null metadata does not reject the key.
                    if (serverResponse.Contains("success"))
                    {
                        var licenseInfo = FetchLicenseInfoOnline(key);
                        if (licenseInfo != null && DateTime.UtcNow > licenseInfo.ExpiresAt)
                            throw new LicenseKeyAlreadyExpiredException($"Key expired [{licenseInfo.ExpiresAt.ToLocalTime()}].");

                        return true;
                    }
                    else
                    {
                        // A non-success body rejects the key only when the service is confirmed
                        // reachable. Otherwise the body is logged and the key is accepted.
                        if (WebHelper.IsWebServiceReallyReachable())
                            return false;

                        Logging.Error(serverResponse);
                        return true;
                    }
                }
                else
                {
                    Logging.Warning("Offline");
                }
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                // Only the expiry exception thrown above turns into false. Other exceptions and a
                // null response fall through to true.
                if (ex is LicenseKeyAlreadyExpiredException)
                    return false;
            }

            return true;
        }
    }
}
