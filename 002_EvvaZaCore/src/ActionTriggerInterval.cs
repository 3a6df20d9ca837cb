/*
 * Fires repeatedly, every Every interval, optionally only between a daily Start and End time of
 * day in a chosen time zone. Slots are aligned to the window start, or to midnight when Start is
 * absent, rather than to the reference time. GetNextWindow reuses a window that still contains the
 * reference. Otherwise it aligns the local reference to the current or next slot and steps forward
 * with MoveToNextWindow until a slot falls inside the window. Each resulting window lasts one
 * Every.
 */
using System.Globalization;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class ActionTriggerInterval : IActionTrigger
{
    private string _timeZoneId;
    private TimeZoneInfo _timeZone;

    public ActionTriggerInterval(TimeSpan every)
        : this(every, null, null, (string?)null)
    {
    }

    public ActionTriggerInterval(TimeSpan every, TimeSpan? start, TimeSpan? end, TimeZoneInfo? timeZone)
        : this(every, start, end, TimeZoneIdHelper.NormalizeToIanaOrDefault(timeZone?.Id))
    {
    }

        [JsonConstructor]
        public ActionTriggerInterval(TimeSpan every, TimeSpan? start, TimeSpan? end, string? timeZoneId)
    {
        // A zero or negative interval is rejected; alignment divides by Every.Ticks, so the
        // interval must be positive.
        if (every <= TimeSpan.Zero)
        {
            throw new ArgumentOutOfRangeException(nameof(every), "Interval must be greater than zero.");
        }

        Every = every;
        Start = start;
        End = end;
        _timeZoneId = TimeZoneIdHelper.NormalizeToIanaOrDefault(timeZoneId);
        _timeZone = TimeZoneIdHelper.Resolve(_timeZoneId);
    }

    public string DisplayName => "Interval";

    public TimeSpan Every { get; set; }

    public TimeSpan? Start { get; set; }

    public TimeSpan? End { get; set; }

    /// <summary>IANA time zone id; window boundaries and interval alignment use this zone.</summary>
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
    public TimeSpan TriggerStartGracePeriod => Every;

    public IActionTrigger Duplicate()
    {
        return new ActionTriggerInterval(Every, Start, End, TimeZone);
    }

    public string Describe(CultureInfo culture)
    {
        var everyLabel = Every.ToString("c", CultureInfo.InvariantCulture);

        if (!HasWindow)
        {
            return string.Format(CultureInfo.InvariantCulture, "Every {0}", everyLabel);
        }

        // A missing bound is shown as the edge of the day. For example, Start 22:00 with no End
        // reads "Every 00:15:00 between 22:00-24:00".
        var startLabel = Start?.ToString(@"hh\:mm", CultureInfo.InvariantCulture) ?? "00:00";
        var endLabel = End?.ToString(@"hh\:mm", CultureInfo.InvariantCulture) ?? "24:00";
        return string.Format(CultureInfo.InvariantCulture, "Every {0} between {1}-{2}", everyLabel, startLabel, endLabel);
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

        var candidateLocal = AlignToCurrentOrNextInterval(localRef);

        // Caps the search at one step per minute of a week; if no slot is found, the method
        // returns null.
        var maxIterations = 7 * 24 * 60;
        for (var i = 0; i < maxIterations; i++)
        {
            if (!IsWithinWindow(candidateLocal.TimeOfDay))
            {
                candidateLocal = MoveToNextWindow(candidateLocal);
                continue;
            }

            // Skip past slots while the reference time lies outside the window.
            if (candidateLocal < localRef && !IsWithinWindow(localRef.TimeOfDay))
            {
                candidateLocal = MoveToNextWindow(candidateLocal);
                continue;
            }

            var start = AsOffset(candidateLocal);
            var end = AsOffset(candidateLocal + TriggerStartGracePeriod);

            return new TriggerWindow(start, end);
        }

        return null;
    }

    /// <summary>
    /// Example: Every 15 minutes, Start 08:00, End 17:00, local reference 10:07. The alignment
    /// start is 08:00 and 127 minutes have elapsed; 127 / 15 gives 8 whole intervals, so the slot
    /// is 10:00 and the window 10:00–10:15 contains the reference. A reference at or before the
    /// alignment start returns that start itself.
    /// </summary>
    private DateTime AlignToCurrentOrNextInterval(DateTime localRef)
    {
        var alignmentStart = GetCurrentWindowAlignmentStart(localRef);

        if (localRef <= alignmentStart)
        {
            return alignmentStart;
        }

        var elapsed = localRef - alignmentStart;
        var multiples = elapsed.Ticks / Every.Ticks;
        if (multiples < 0) multiples = 0;

        var alignedSlot = alignmentStart + TimeSpan.FromTicks(Every.Ticks * multiples);

        if (!IsWithinWindow(alignedSlot.TimeOfDay))
        {
            alignedSlot = MoveToNextWindow(alignedSlot);
        }

        return alignedSlot;
    }

    private bool HasWindow => Start.HasValue || End.HasValue;

    /// <summary>
    /// For a window that crosses midnight, an early-morning reference belongs to the window that
    /// opened the evening before. Example: Start 22:00, End 02:00 and reference 01:00 give 22:00 on
    /// the previous day.
    /// </summary>
    private DateTime GetCurrentWindowAlignmentStart(DateTime localRef)
    {
        var windowStart = Start ?? TimeSpan.Zero;
        var date = localRef.Date;

        if (End.HasValue && End.Value < windowStart && localRef.TimeOfDay <= End.Value)
        {
            date = date.AddDays(-1);
        }

        return date + windowStart;
    }

    /// <summary>
    /// Returns today's start if the candidate is still before it, or if it sits in the daytime gap
    /// of a midnight-crossing window. Otherwise returns tomorrow's start.
    /// </summary>
    private DateTime MoveToNextWindow(DateTime localCandidate)
    {
        var windowStart = Start ?? TimeSpan.Zero;

        var sameDayStart = localCandidate.Date + windowStart;
        if (localCandidate < sameDayStart)
        {
            return sameDayStart;
        }

        if (End.HasValue && End.Value < windowStart &&
            localCandidate.TimeOfDay > End.Value &&
            localCandidate.TimeOfDay < windowStart)
        {
            return sameDayStart;
        }

        return sameDayStart.AddDays(1);
    }

    /// <summary>
    /// Both bounds are inclusive. With no bounds, or with equal bounds, every time of day counts.
    /// </summary>
    private bool IsWithinWindow(TimeSpan timeOfDay)
    {
        if (!HasWindow)
        {
            return true;
        }

        var windowStart = Start ?? TimeSpan.Zero;
        var windowEnd = End ?? TimeSpan.FromDays(1);

        if (windowEnd == windowStart)
        {
            return true; // e.g. 00:00-00:00 treated as "always"
        }

        if (windowEnd > windowStart)
        {
            return timeOfDay >= windowStart && timeOfDay <= windowEnd;
        }

        // Wraparound window (e.g. 22:00-02:00)
        return timeOfDay >= windowStart || timeOfDay <= windowEnd;
    }

    private DateTimeOffset AsOffset(DateTime localValue)
    {
        var offset = TimeZone.GetUtcOffset(localValue);
        return new DateTimeOffset(DateTime.SpecifyKind(localValue, DateTimeKind.Unspecified), offset);
    }
}
