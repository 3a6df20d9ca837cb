/*
 * Fires once a day at a fixed wall-clock time, in a chosen time zone, on a chosen set of weekdays.
 * GetNextWindow turns a reference instant into a five-minute start window. It reuses the previous
 * window while that window still contains the instant. Otherwise it converts the instant to the
 * trigger's zone, picks today or the next allowed weekday, and moves on a day once today's window
 * is over. The time zone id and the resolved TimeZoneInfo are always assigned together.
 */
using System.Globalization;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class ActionTriggerDailyAt : IActionTrigger
{
    /// <summary>
    /// All seven DayOfWeek values, used as the default day set and as the refill when SetDays
    /// receives no days.
    /// </summary>
    private static readonly DayOfWeek[] AllDays = Enum.GetValues<DayOfWeek>();
    private static readonly TimeSpan TriggerStartGracePeriodDefault = TimeSpan.FromMinutes(5);

    private readonly HashSet<DayOfWeek> _daysOfWeek;
    private string _timeZoneId;
    private TimeZoneInfo _timeZone;

    public ActionTriggerDailyAt(TimeSpan timeOfDay)
        : this(timeOfDay, null, (string?)null)
    {
    }

    public ActionTriggerDailyAt(TimeSpan timeOfDay, IEnumerable<DayOfWeek>? daysOfWeek, TimeZoneInfo? timeZone)
        : this(timeOfDay, daysOfWeek, TimeZoneIdHelper.NormalizeToIanaOrDefault(timeZone?.Id))
    {
    }

    [JsonConstructor]
    public ActionTriggerDailyAt(TimeSpan timeOfDay, IEnumerable<DayOfWeek>? daysOfWeek, string? timeZoneId)
    {
        // Accepts 00:00 up to but not including 24:00, so adding the value to a date always stays
        // on that date.
        if (timeOfDay < TimeSpan.Zero || timeOfDay >= TimeSpan.FromDays(1))
        {
            throw new ArgumentOutOfRangeException(nameof(timeOfDay), "Time of day must be within a single day.");
        }

        TimeOfDay = timeOfDay;
        _timeZoneId = TimeZoneIdHelper.NormalizeToIanaOrDefault(timeZoneId);
        _timeZone = TimeZoneIdHelper.Resolve(_timeZoneId);
        // A null day list means every day; an empty list is kept as an empty set here.
        _daysOfWeek = daysOfWeek is not null
            ? new HashSet<DayOfWeek>(daysOfWeek)
            : new HashSet<DayOfWeek>(AllDays);
        DisplayName = "DailyAt";
    }
    public string DisplayName { get; }

    public TimeSpan TimeOfDay { get; set; }

    /// <summary>IANA time zone id; the wall clock on <see cref="TimeOfDay"/> is evaluated in this zone.</summary>
    public string TimeZoneId
    {
        get => _timeZoneId;
        set
        {
            _timeZoneId = TimeZoneIdHelper.NormalizeToIanaOrDefault(value);
            _timeZone = TimeZoneIdHelper.Resolve(_timeZoneId);
        }
    }

    [JsonIgnore]
    public TimeZoneInfo TimeZone => _timeZone;

    [JsonIgnore]
    public TimeSpan TriggerStartGracePeriod => TriggerStartGracePeriodDefault;

    public IReadOnlyCollection<DayOfWeek> DaysOfWeek => _daysOfWeek;

    public IActionTrigger Duplicate()
    {
        return new ActionTriggerDailyAt(TimeOfDay, _daysOfWeek, TimeZone);
    }

    public string Describe(CultureInfo culture)
    {
        // With all seven days the summary reads "Daily". Otherwise the abbreviated day names come
        // from the given culture in the set's enumeration order, for example "Mon, Wed at 08:00"
        // in an English culture.
        var daysSummary = _daysOfWeek.Count == 7
            ? "Daily"
            : string.Join(", ", _daysOfWeek.Select(day => culture.DateTimeFormat.GetAbbreviatedDayName(day)));

        var timeLabel = TimeOfDay.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
        return string.Format(CultureInfo.InvariantCulture, "{0} at {1}", daysSummary, timeLabel);
    }

    public TriggerWindow? GetNextWindow(DateTimeOffset referenceInstant, TriggerWindow? lastWindow)
    {
        if (lastWindow is { } current)
        {
            if (current.Contains(referenceInstant))
            {
                return current;
            }
        }

        var localRef = TimeZoneInfo.ConvertTime(referenceInstant.UtcDateTime, TimeZoneInfo.Utc, TimeZone);
        var localDate = localRef.Date;

        localDate = MoveToAllowedDay(localDate);
        var candidateLocal = localDate + TimeOfDay;

        // Today's window has already passed; move on to the next allowed day.
        if (localRef >= candidateLocal + TriggerStartGracePeriod)
        {
            localDate = MoveToAllowedDay(localDate.AddDays(1));
            candidateLocal = localDate + TimeOfDay;
        }

        // The offset is looked up for the candidate's local time, so each window carries the
        // offset that applies on its own date.
        var start = new DateTimeOffset(
            DateTime.SpecifyKind(candidateLocal, DateTimeKind.Unspecified),
            TimeZone.GetUtcOffset(candidateLocal));
        var end = start + TriggerStartGracePeriod;

        return new TriggerWindow(start, end);
    }

    public bool ContainsDay(DayOfWeek day) => _daysOfWeek.Contains(day);

    public void SetDays(IEnumerable<DayOfWeek> days)
    {
        ArgumentNullException.ThrowIfNull(days);

        _daysOfWeek.Clear();
        foreach (var day in days)
        {
            _daysOfWeek.Add(day);
        }

        // An empty input falls back to all days, so this method never leaves the trigger without
        // an allowed day.
        if (_daysOfWeek.Count == 0)
        {
            foreach (var day in AllDays)
            {
                _daysOfWeek.Add(day);
            }
        }
    }

    /// <summary>
    /// Returns the date itself if its weekday is allowed, otherwise the first allowed date within
    /// the next seven days. If the set is empty, the loop runs out and the date seven days later is
    /// returned.
    /// </summary>
    private DateTime MoveToAllowedDay(DateTime date)
    {
        var candidate = date;

        if (_daysOfWeek.Contains(candidate.DayOfWeek))
        {
            return candidate;
        }

        for (var i = 0; i < 7; i++)
        {
            candidate = candidate.AddDays(1);

            if (_daysOfWeek.Contains(candidate.DayOfWeek))
            {
                return candidate;
            }
        }

        return candidate;
    }
}
