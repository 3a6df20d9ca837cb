/*
 * Activates a license key against the licensing web API and records the result locally.
 * ActivateOnlineAndCreateLicenseConfirmationFile pairs this machine's device ID with the expiry
 * returned by ActivateKeyOnline. ActivateKeyOnline reads the reply through the overridable
 * GetLicenseApiResponse, then uses TryExtractLicensePayload and ResolveExpirationDate, and turns
 * known failure texts into specific exceptions.
 */
using System;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvvaZa.Core
{
    #region License Manager
    public partial class CustomLicenseManager
    {
        public virtual void ActivateOnlineAndCreateLicenseConfirmationFile(LicenseKey key)
        {
            Logging.Step();

            string deviceID = GetComputerID();
            DateTime expireDate = ActivateKeyOnline(key);

            // Any exception from ActivateKeyOnline propagates before this point, so a confirmation
            // is saved only after a successful activation.
            LicenseConfirmationStore.SaveConfirmation(
                new LicenseConfirmation(deviceID, expireDate, key.KeyString)
            );
        }
        public virtual DateTime ActivateKeyOnline(LicenseKey key)
        {
            Logging.Step();


            var request = WebHelper.CreateWebRequest($"https://licensing.example/wp-json/lmfwc/v2/licenses/activate/{key.KeyString}");

            request.Headers.Add(HttpRequestHeader.Authorization, "Basic " + (string)WebConstants.LicenseWebAPIKey);


            var serverResponse = GetLicenseApiResponse(request);

            if (TryExtractLicensePayload(serverResponse, out var requestsResult))
            {
                var expiresAt = ResolveExpirationDate(requestsResult);

                // A success reply whose expiry is already past still rejects the activation.
                if (DateTime.UtcNow > expiresAt)
                    throw new LicenseKeyAlreadyExpiredException(
                        string.Format(
                            Properties.Resources.LicenseKeyAlreadyExpired,
                            expiresAt.ToLocalTime()));

                return expiresAt;
            }

            // When the reply is not a success, the body is matched against the failure texts in
            // this order. A null body is checked only after them, and any other text ends as an
            // unknown activation error.
            if (serverResponse != null && serverResponse.Contains("reached maximum activation count"))
                throw new ReachedMaximumActivationException();

            if (serverResponse != null && serverResponse.Contains("could not be found"))
                throw new LicenseKeyIsUnkownException();

            if (serverResponse != null && serverResponse.Contains("Authorization Required"))
                throw new WebServiceCanNotBeReachedException();


            if (serverResponse == null)
                throw new WebServiceCanNotBeReachedException();

            throw new UnkownActivationErrorException();
        }
    }
    #endregion
}
