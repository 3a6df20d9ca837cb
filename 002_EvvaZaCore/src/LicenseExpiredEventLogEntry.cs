using EvvaZa.Core.Properties;
using Newtonsoft.Json;
using System.Globalization;
using System.Linq;

namespace EvvaZa.Core
{
    /// <summary>
    /// Event log entry for expired license events.
    /// </summary>
    public sealed class LicenseExpiredEventLogEntry : AEventLogEntry
    {
        /// <inheritdoc />
        [JsonIgnore]
        public override string MaterialIcon => "License";

        /// <summary>
        /// Gets the event text for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventText => string.Format(CultureInfo.CurrentCulture, Resources.License_expired_for_license_xxx_on_xxx, DisplayLicenseKey, ExpireDateDisplayText);

        /// <summary>
        /// Gets the event name for the UI.
        /// </summary>
        [JsonIgnore]
        public override string EventName => Resources.LicenseExpiredEventLogEntry_EventName;

        /// <summary>
        /// Gets the display license key from the event data.
        /// </summary>
        [JsonIgnore]
        public string DisplayLicenseKey => EventData?.ElementAtOrDefault(0) ?? string.Empty;

        /// <summary>
        /// Gets the raw expiration date string from the event data.
        /// </summary>
        [JsonIgnore]
        public string ExpireDateRaw => EventData?.ElementAtOrDefault(1) ?? string.Empty;

        /// <summary>
        /// Gets the deduplication key for this event.
        /// </summary>
        [JsonIgnore]
        public string DeduplicationKey => EventData?.ElementAtOrDefault(2) ?? BuildLegacyDeduplicationKey(DisplayLicenseKey, ExpireDateRaw);

        /// <summary>
        /// Gets the expiration date in UTC when parseable.
        /// </summary>
        [JsonIgnore]
        public DateTime? ExpireDateUtc => TryParseExpireDateUtc(ExpireDateRaw);

        /// <summary>
        /// Gets the expiration date formatted for display.
        /// </summary>
        [JsonIgnore]
        public string ExpireDateDisplayText => ExpireDateUtc?.ToLocalTime().ToString("f", CultureInfo.CurrentCulture) ?? ExpireDateRaw;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseExpiredEventLogEntry"/> class.
        /// </summary>
        /// <param name="createDate">The event creation timestamp.</param>
        /// <param name="eventData">The event data.</param>
        /// <param name="identifiers">Optional identifiers.</param>
        [JsonConstructor]
        public LicenseExpiredEventLogEntry(DateTime createDate, string[] eventData, Guid[]? identifiers = null)
        {
            // EventData is expected as [0] display license key, [1] raw expiry date, and an
            // optional [2] deduplication key; the computed properties read these slots.
            CreateDate = createDate;
            EventData = eventData;
            Identifiers = identifiers;

            // Called last, once CreateDate, EventData and Identifiers already hold this entry's
            // values.
            LogEventCreated();
        }

        private static DateTime? TryParseExpireDateUtc(string value)
        {
            // An empty or whitespace date gives null, so ExpireDateDisplayText falls back to the
            // raw string, here empty.
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            // Parsing uses the invariant culture so stored dates read the same under any UI
            // culture. RoundtripKind keeps a trailing "Z" as Utc and an offset as Local, e.g.
            // "2024-01-31T12:00:00Z" stays 12:00 UTC.
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var parsedValue))
            {
                // A value without zone information parses as Unspecified, and ToUniversalTime
                // treats that as local time before converting.
                return parsedValue.ToUniversalTime();
            }

            // Text that does not parse as a date gives null, and the display text then shows the
            // raw value unchanged.
            return null;
        }

        /// <summary>
        /// Used only when EventData has no third slot, so older entries still get a key, e.g. "ABC"
        /// and "2024-01-31" give "ABC|2024-01-31".
        /// </summary>
        private static string BuildLegacyDeduplicationKey(string displayLicenseKey, string expireDateRaw)
        {
            return displayLicenseKey + "|" + expireDateRaw;
        }
    }
}
