/*
 * Holds the license manager's shared singleton and the helpers the other methods use. A lazily
 * created instance, replaceable through internal test hooks, is exposed as Instance. Logout walks
 * stored confirmations and notifies the usage service. FetchLicenseInfoOnline turns the license
 * API's JSON into LicenseInfo through TryExtractLicensePayload and the date and number readers.
 * The refresh methods write a later online expiry back to LicenseConfirmationStore. Dates without
 * an explicit offset are read as license-server local time and converted to UTC.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvvaZa.Core
{
    #region License Manager

    public partial class CustomLicenseManager
    {
        /// <summary>
        /// The IANA ID is tried first and the Windows ID second, so the lookup works on systems
        /// that know only one ID set.
        /// </summary>
        private static readonly string[] LicenseServerTimeZoneIds =
        {
            "Europe/Berlin",
            "W. Europe Standard Time"
        };

        /// <summary>
        /// Not readonly, so the test hooks can swap it. Code that already read Instance keeps its
        /// reference to the previous manager.
        /// </summary>
        private static Lazy<CustomLicenseManager> _instance =
            new Lazy<CustomLicenseManager>(() => new CustomLicenseManager());

        public static CustomLicenseManager Instance => _instance.Value;

        /// <summary>
        /// Protected, so managers come only from Instance or a subclass that overrides the virtual
        /// web methods.
        /// </summary>
        protected CustomLicenseManager()
        {
        }

        internal static void ResetInstanceForTests()
        {
            _instance = new Lazy<CustomLicenseManager>(() => new CustomLicenseManager());
        }

        internal static void SetInstanceForTests(CustomLicenseManager manager)
        {
            ArgumentNullException.ThrowIfNull(manager);
            _instance = new Lazy<CustomLicenseManager>(() => manager);
        }
        public void TryLogout()
        {
            Logging.Step();


            // Each per-confirmation logout catches its own errors, so one failure does not stop
            // the rest. The outer guard covers loading the store.
            CoreHelper.TryCatchLogAndIgnore(
                () =>
                {
                    foreach (var storedConfirmation in LicenseConfirmationStore.LoadAll())
                        TryLogout(storedConfirmation.Confirmation);
                });
        }

        public void TryLogout(string licenseKey)
        {
            Logging.Step();

            if (string.IsNullOrWhiteSpace(licenseKey))
                return;


            CoreHelper.TryCatchLogAndIgnore(
                () =>
                {
                    // The first stored confirmation whose key matches, ignoring case, is logged
                    // out; with no match nothing is sent.
                    var storedConfirmation = LicenseConfirmationStore.LoadAll().FirstOrDefault(
                        c => string.Equals(c.Confirmation.LicenseKey, licenseKey, StringComparison.OrdinalIgnoreCase));

                    if (storedConfirmation != null)
                        TryLogout(storedConfirmation.Confirmation);
                });
        }

        private void TryLogout(LicenseConfirmation confirmation)
        {
            try
            {
                var hashedLicenseKey = ChecksumHelper.GetCalculatedMD5(confirmation.LicenseKey).ToLowerInvariant();
                // Uses the device ID stored in the confirmation rather than the current machine's,
                // so the slot tied to the device the confirmation was issued for is released. The
                // response is ignored.
                var hashedComputerID = ChecksumHelper.GetCalculatedMD5(confirmation.DeviceID).ToLowerInvariant();

                WebHelper.GetResponse(
                    WebHelper.CreateWebRequest(
                        WebConstants.GetLicenseUsageLogoutURL(
                            hashedLicenseKey,
                            hashedComputerID,
                            GetUserMD5Hash())));
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }
        }

        /// <summary>
        /// Retrieves the actual license metadata for the provided key directly from the remote server.
        /// </summary>
        public virtual LicenseInfo FetchLicenseInfoOnline(LicenseKey key)
        {
            Logging.Step();

            try
            {
                var licenseInfoRequest =
                    WebHelper.CreateWebRequest($"https://licensing.example/wp-json/lmfwc/v2/licenses/{key.KeyString}");
                licenseInfoRequest.Headers.Add(HttpRequestHeader.Authorization,
                    "Basic " + (string)WebConstants.LicenseWebAPIKey);

                // Goes through the virtual GetLicenseApiResponse, so a subclass can replace the
                // HTTP call.
                var serverResponse = GetLicenseApiResponse(licenseInfoRequest);
                // A non-success body gives null rather than an exception, and the outer catch also
                // turns parse errors into null.
                if (!TryExtractLicensePayload(serverResponse, out var requestResult))
                    return null;

                var expiresAt = ResolveExpirationDate(requestResult);
                // Missing values fall back to the expiry. Without createdAt the created time
                // equals the expiry, which gives 0 valid days unless validFor is present.
                var createdAt = ResolveCreatedAt(requestResult, expiresAt);
                var validForDays = ResolveValidForDays(requestResult, createdAt, expiresAt);
                var updatedAt = TryParseDate(requestResult, "updatedAt");
                var timesActivated = ReadInt(requestResult, "timesActivated");
                var maxActivations = ReadInt(requestResult, "timesActivatedMax");

                return new LicenseInfo(key, createdAt, expiresAt, timesActivated, maxActivations, updatedAt, validForDays);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }

            return null;
        }

        private static bool TryExtractLicensePayload(string serverResponse, out Dictionary<string, string> payload)
        {
            // The out dictionary is never null and ignores key case, so readers find "expiresAt"
            // in any casing.
            payload = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            if (string.IsNullOrWhiteSpace(serverResponse))
                return false;

            // The body must contain "success" somewhere, in any case, before it is parsed. Other
            // bodies return false so callers can inspect the raw text.
            if (serverResponse.IndexOf("success", StringComparison.OrdinalIgnoreCase) < 0)
                return false;

            var jObject = JObject.Parse(serverResponse);
            var data = jObject.Value<JObject>("data")
                        ?? throw new UnkownActivationErrorException();

            // Only the top-level properties of data are kept, each as its token text. Two names
            // that differ only in case make ToDictionary throw.
            payload = data.Properties().ToDictionary(
                p => p.Name,
                p => p.Value.ToString(),
                StringComparer.OrdinalIgnoreCase);

            return true;
        }

        private static DateTime ParseRequiredDate(IReadOnlyDictionary<string, string> payload, string key)
        {
            if (!payload.TryGetValue(key, out var raw))
                throw new InvalidCastException($"License payload did not include '{key}'.");

            var parsed = ParseLicenseApiDateValue(raw);
            if (parsed == null)
                throw new InvalidCastException();

            return parsed.Value.UtcDateTime;
        }

        /// <summary>
        /// Never throws. A missing key or an unparseable value gives null, and a parsed value is
        /// returned as its UTC instant.
        /// </summary>
        private static DateTime? TryParseDate(IReadOnlyDictionary<string, string> payload, string key)
        {
            if (!payload.TryGetValue(key, out var raw))
                return null;

            var parsed = ParseLicenseApiDateValue(raw);
            if (parsed == null)
                return null;

            return parsed.Value.UtcDateTime;
        }

        private static int ReadInt(IReadOnlyDictionary<string, string> payload, string key, int defaultValue = 0)
        {
            // The default also covers text that is not a plain integer, so "3.0" gives 0.
            if (payload.TryGetValue(key, out var raw) && int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed))
                return parsed;

            return defaultValue;
        }

        protected virtual string GetLicenseApiResponse(WebRequest request)
        {
            return WebHelper.GetResponse(request);
        }

        private static DateTime ResolveExpirationDate(IReadOnlyDictionary<string, string> payload)
        {
            // The expiry can come from expiresAt, from createdAt plus validFor days, or from both;
            // when both exist, the later one wins.
            var explicitExpiryDate = TryParseDate(payload, "expiresAt");
            DateTime? derivedExpiryDate = null;
            // Days are added to the server-local wall time before converting, so a daylight-saving
            // change does not move the hour. With validFor 30, 10:00 server time becomes 10:00
            // server time thirty days later. A negative validFor counts as zero.
            if (ParseLicenseApiDateValue(payload, "createdAt") is { } createdAt &&
                TryReadInt(payload, "validFor", out var validForDays))
            {
                derivedExpiryDate = ConvertLicenseServerLocalTimeToUtc(
                    createdAt.ServerLocalDateTime.AddDays(Math.Max(validForDays, 0)));
            }

            if (explicitExpiryDate != null && derivedExpiryDate != null)
            {
                return explicitExpiryDate.Value >= derivedExpiryDate.Value
                    ? explicitExpiryDate.Value
                    : derivedExpiryDate.Value;
            }

            if (explicitExpiryDate != null)
                return explicitExpiryDate.Value;

            if (derivedExpiryDate != null)
                return derivedExpiryDate.Value;

            // With neither source, the creation time becomes the expiry, so ActivateKeyOnline
            // rejects the license as already expired.
            if (TryParseDate(payload, "createdAt") is { } createdAtUtc)
                return createdAtUtc;

            // FetchLicenseInfoOnline logs this exception and returns null, while ActivateKeyOnline
            // lets it propagate.
            throw new InvalidCastException("License payload did not include a usable expiration date.");
        }

        private static DateTime ResolveCreatedAt(IReadOnlyDictionary<string, string> payload, DateTime expiresAt)
        {
            if (ParseLicenseApiDateValue(payload, "createdAt") is { } createdAt)
                return createdAt.UtcDateTime;

            return expiresAt;
        }

        /// <summary>
        /// validFor wins when present, clamped at zero. Otherwise the day span is truncated, so
        /// 29.9 days gives 29.
        /// </summary>
        private static int ResolveValidForDays(IReadOnlyDictionary<string, string> payload, DateTime createdAt, DateTime expiresAt)
        {
            if (TryReadInt(payload, "validFor", out var validFor))
                return Math.Max(validFor, 0);

            return Math.Max((int)(expiresAt - createdAt).TotalDays, 0);
        }

        private static bool TryReadInt(IReadOnlyDictionary<string, string> payload, string key, out int parsedValue)
        {
            parsedValue = 0;

            return payload.TryGetValue(key, out var raw) &&
                   int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out parsedValue);
        }

        /// <summary>
        /// Keeps two readings of one timestamp: the wall time in the server zone, used for day
        /// arithmetic, and the UTC instant used in comparisons.
        /// </summary>
        private readonly record struct LicenseApiDateValue(DateTime ServerLocalDateTime, DateTime UtcDateTime);

        private static LicenseApiDateValue? ParseLicenseApiDateValue(
            IReadOnlyDictionary<string, string> payload,
            string key)
        {
            if (!payload.TryGetValue(key, out var raw))
                return null;

            return ParseLicenseApiDateValue(raw);
        }

        private static LicenseApiDateValue? ParseLicenseApiDateValue(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;

            var normalized = value.Trim();

            // Values with an offset are parsed with the invariant culture first and the current
            // culture second. Their server wall time comes from converting the instant into the
            // server zone.
            if (HasExplicitUtcOffset(normalized))
            {
                if (DateTimeOffset.TryParse(
                        normalized,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.RoundtripKind,
                        out var serverOffsetDate) ||
                    DateTimeOffset.TryParse(
                        normalized,
                        CultureInfo.CurrentCulture,
                        DateTimeStyles.RoundtripKind,
                        out serverOffsetDate))
                {
                    return new LicenseApiDateValue(
                        TimeZoneInfo.ConvertTime(serverOffsetDate, GetLicenseServerTimeZone()).DateTime,
                        serverOffsetDate.UtcDateTime);
                }

                return null;
            }

            var nullableServerLocalDate = CoreHelper.TryParseDateTime(normalized);
            if (nullableServerLocalDate == null)
                return null;

            // The kind is cleared so the text is interpreted as server-local time, not
            // machine-local time or UTC.
            var serverLocalDateTime = DateTime.SpecifyKind(nullableServerLocalDate.Value, DateTimeKind.Unspecified);
            var utcDateTime = ConvertLicenseServerLocalTimeToUtc(serverLocalDateTime);
            return new LicenseApiDateValue(serverLocalDateTime, utcDateTime);
        }

        private static bool HasExplicitUtcOffset(string value)
        {
            if (value.EndsWith("Z", StringComparison.OrdinalIgnoreCase))
                return true;

            // The scan starts at index 10 to skip the hyphens of a leading yyyy-MM-dd date, so
            // only a sign after it counts as an offset. A value of 10 characters or fewer without
            // Z counts as having no offset.
            for (int i = 10; i < value.Length; i++)
            {
                if (value[i] == '+' || value[i] == '-')
                    return true;
            }

            return false;
        }

        /// <summary>
        /// TimeZoneInfo throws ArgumentException for a wall time inside the zone's skipped
        /// spring-forward hour.
        /// </summary>
        private static DateTime ConvertLicenseServerLocalTimeToUtc(DateTime serverLocalDateTime)
        {
            return TimeZoneInfo.ConvertTimeToUtc(
                DateTime.SpecifyKind(serverLocalDateTime, DateTimeKind.Unspecified),
                GetLicenseServerTimeZone());
        }

        /// <summary>
        /// Runs on every call and tries each ID in order. A missing or invalid zone is logged only
        /// at debug level before the next ID is tried.
        /// </summary>
        private static TimeZoneInfo GetLicenseServerTimeZone()
        {
            foreach (var timeZoneId in LicenseServerTimeZoneIds)
            {
                try
                {
                    return TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
                }
                catch (TimeZoneNotFoundException ex)
                {
                    Logging.Debug(ex);
                }
                catch (InvalidTimeZoneException ex)
                {
                    Logging.Debug(ex);
                }
            }

            Logging.Warning(
                "CustomLicenseManager - Could not resolve the Berlin time zone for license server timestamps. Falling back to the local system time zone.");

            return TimeZoneInfo.Local;
        }

        public bool UpdateSavedLicenseConfirmationToGivenIfGiveHasDifferentExpireDate(LicenseInfo li)
        {
            Logging.Step();

            try
            {
                if (li == null)
                    return false;

                // The first stored confirmation matching the key, ignoring case, is the one
                // compared and replaced.
                var confirmation = LicenseConfirmationStore.LoadAll()
                    .FirstOrDefault(c => string.Equals(c.Confirmation.LicenseKey, li.LicenseKey.KeyString, StringComparison.OrdinalIgnoreCase))
                    ?.Confirmation;

                if (confirmation == null)
                    return false;

                // Only a strictly later online expiry replaces the stored one, keeping the stored
                // device ID and key. An earlier or equal expiry returns false.
                if (li.ExpiresAt > confirmation.ExpireDate)
                {
                    LicenseConfirmationStore.SaveConfirmation(
                        new LicenseConfirmation(
                            confirmation.DeviceID,
                            li.ExpiresAt,
                            confirmation.LicenseKey
                        )
                    );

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

        public bool TryRefreshStoredLicenseConfirmationsToBetterOnlineExpirations()
        {
            return TryRefreshStoredLicenseConfirmationsToBetterOnlineExpirationsDetailed().isAnyUpdated;
        }

        /// <summary>
        /// FetchLicenseInfoOnline and the update method catch their own errors, so those failures
        /// are skipped silently. Only exceptions that escape them, such as from building the
        /// LicenseKey, set detectedPotentialProblem.
        /// </summary>
        internal (bool isAnyUpdated, bool detectedPotentialProblem) TryRefreshStoredLicenseConfirmationsToBetterOnlineExpirationsDetailed(
            bool suppressExpectedFailureLogging = false)
        {
            Logging.Step();

            bool isAnyUpdated = false;
            bool detectedPotentialProblem = false;

            foreach (var storedConfirmation in LicenseConfirmationStore.LoadAll())
            {
                try
                {
                    var key = new LicenseKey(storedConfirmation.Confirmation.LicenseKey);
                    var liOnline = FetchLicenseInfoOnline(key);

                    if (liOnline == null)
                        continue;

                    if (UpdateSavedLicenseConfirmationToGivenIfGiveHasDifferentExpireDate(liOnline))
                        isAnyUpdated = true;
                }
                catch (Exception ex)
                {
                    Logging.Debug(ex);
                    // Suppression keeps expected failures at debug level but still flags them.
                    if (!suppressExpectedFailureLogging)
                        Logging.Error(ex);
                    detectedPotentialProblem = true;
                }
            }

            return (isAnyUpdated, detectedPotentialProblem);
        }

        public bool TryRemoveLicenseConfirmationFile()
        {
            Logging.Step();
            try
            {
                // Removes whichever confirmation the store holds first. Exceptions become false.
                return LicenseConfirmationStore.RemoveFirst();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
                return false;
            }
        }

        public bool TryRemoveLicenseConfirmationFile(string licenseKey)
        {
            Logging.Step();
            try
            {
                return LicenseConfirmationStore.RemoveConfirmation(licenseKey);
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }

            return false;
        }

        public IReadOnlyList<StoredLicenseConfirmation> GetStoredLicenseConfirmations()
        {
            Logging.Step();

            return LicenseConfirmationStore.LoadAll();
        }
    }

    #endregion
}
