/*
 * Allows recording only on chosen weekdays inside a same-day time window. ActiveWeekdays, the
 * serialized list of days, is kept in two-way sync with AllWeekdays. AllWeekdays is seven
 * SelectableWeekday checkboxes for the UI. Ticking a box adds or removes its day, and a change to
 * the collection re-marks every box. StartTime and EndTime are validated as they are assigned, and
 * ShouldCurrentlyRecord compares local time against all of this on each read.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using EvvaZa.Core.Properties;
using Newtonsoft.Json;

namespace EvvaZa.Core;

public class RecordingSettingWeekdayAndTime : IRecordingSetting
{
    /// <summary>
    /// Excluded from serialization; the public ActiveWeekdays property is what gets saved and
    /// loaded.
    /// </summary>
    [JsonIgnore]
    private ObservableCollection<DayOfWeek> activeWeekdays = new();
    
    [JsonIgnore]
    public string Name => Resources.Weekday_and_time;

    [JsonIgnore]
    public ObservableCollection<SelectableWeekday> AllWeekdays { get; } = new();

    public bool CanBeMoreThanOneTimeInAConfiguration => true;

    public event EventHandler? SettingsHaveBeenChanged;
    
    public required ObservableCollection<DayOfWeek> ActiveWeekdays
    {
        get => activeWeekdays;
        set
        {
            // Re-marks every box from the current collection, then raises SettingsHaveBeenChanged.
            // It runs once on assignment and again on every collection change.
            NotifyCollectionChangedEventHandler handler = (s, e) =>
            {
                foreach (var day in AllWeekdays)
                {
                    // This re-enters the per-day handler set up in the constructor. Because the
                    // collection already matches, its Contains check prevents a duplicate add, and
                    // removing an absent day does nothing.
                    day.IsSelected = ActiveWeekdays.Contains(day.EmbeddedEnum);
                }

                SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
            };

            if (activeWeekdays != null)
            {
                activeWeekdays.CollectionChanged -= handler;
            }

            activeWeekdays = value;
            
            activeWeekdays.CollectionChanged += handler;
            // Running the handler immediately with Reset brings the boxes in line with the newly
            // assigned collection.
            handler(activeWeekdays, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
    
    public RecordingSettingWeekdayAndTime()
    {
        // Runs before AllWeekdays is filled; a collection assigned later during deserialization
        // triggers the handler when it is assigned and on each change.
        ActiveWeekdays = new();

        // The fixed Monday-first list sets the order of AllWeekdays for display.
        foreach (var weekday in ((DayOfWeek[])[DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday]))
        {
            var selectableDay = new SelectableWeekday(weekday);
            // Each handler captures its own selectableDay, so a box change updates only that day
            // in ActiveWeekdays.
            selectableDay.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(SelectableWeekday.IsSelected))
                {
                    if (selectableDay.IsSelected)
                    {
                        if (!ActiveWeekdays.Contains(selectableDay.EmbeddedEnum))
                        {
                            ActiveWeekdays.Add(selectableDay.EmbeddedEnum);
                        }
                    }
                    else
                    {
                        ActiveWeekdays.Remove(selectableDay.EmbeddedEnum);
                    }
                    
                    SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
                }
            };
            AllWeekdays.Add(selectableDay);
        }
    }

    [JsonIgnore]
    public const int HoursPerDay = 24;

    private TimeSpan startTime;
    
    /// <summary>
    /// Accepts 00:00 up to, but not including, 24:00.
    /// </summary>
    public required TimeSpan StartTime
    {
        get => startTime;
        set
        {
            if (value < TimeSpan.Zero || value >= TimeSpan.FromHours(HoursPerDay))
            {
                throw new ArgumentOutOfRangeException(nameof(value), Resources.Start_time_must_be_between_00_00_and_23_59_);
            }
            startTime = value;
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    private TimeSpan endTime;
    
    /// <summary>
    /// Checked against whatever startTime holds at that moment, so StartTime must be assigned
    /// first. A later StartTime is not checked against EndTime. The window cannot cross midnight:
    /// start 22:00 with end 02:00 throws because the end is not after the start. An end of exactly
    /// 24:00 is allowed.
    /// </summary>
    public required TimeSpan EndTime
    {
        get => endTime;
        set
        {
            if (value <= startTime || value > TimeSpan.FromHours(HoursPerDay))
            {
                throw new ArgumentOutOfRangeException(nameof(value), Resources.End_time_must_be_after_the_start_time_and_before_24_00_);
            }
            endTime = value;
            SettingsHaveBeenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [JsonIgnore]
    public bool ShouldCurrentlyRecord
    {
        get
        {
            var now = DateTime.Now;
            // Uses local time. The window is half-open. For example, with 08:00–17:00 on an active
            // Monday, 16:59:59 records and 17:00:00 does not.
            bool isActiveWeekday = ActiveWeekdays.Contains(now.DayOfWeek);
            bool isInTimeRange = now.TimeOfDay >= startTime && 
                                now.TimeOfDay < endTime;
            
            bool result = isActiveWeekday && isInTimeRange;
            
            var nowStr = now.ToStringInvariant("O");
            Logging.Debug($"{GetType().Name}.{nameof(ShouldCurrentlyRecord)} - " +
                         $"Now: {nowStr}, " +
                         $"ActiveWeekdays: {string.Join(",", ActiveWeekdays)}, " +
                         $"StartTime: {startTime}, " +
                         $"EndTime: {endTime}, " +
                         $"IsActiveDay: {isActiveWeekday}, " +
                         $"InRange: {isInTimeRange}, " +
                         $"Result: {result}");
                         
            return result;
        }
    }
}

/// <summary>
/// A checkbox model for one weekday. IsSelected is the only property that raises PropertyChanged.
/// </summary>
public class SelectableWeekday : INotifyPropertyChanged
{
    public DayOfWeek EmbeddedEnum { get; }
    public string Name => new DayOfWeekNamedContainer(EmbeddedEnum).ToString();
    private bool isSelected;
    public bool IsSelected
    {
        get => isSelected;
        set
        {
            // Raising only on a real change stops the sync between this and ActiveWeekdays from
            // notifying again for a value it already has.
            if (isSelected != value)
            {
                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }

    public SelectableWeekday(DayOfWeek dayOfWeek)
    {
        EmbeddedEnum = dayOfWeek;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
