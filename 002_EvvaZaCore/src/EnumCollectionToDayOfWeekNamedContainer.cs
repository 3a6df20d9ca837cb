/*
 * Converts an ObservableCollection of DayOfWeek into one of DayOfWeekNamedContainer for Avalonia
 * bindings, and back again in the same order. Each direction builds a new collection, so adding or
 * removing items in the result does not change the source collection.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.ObjectModel;
using Avalonia.Data.Converters;

namespace EvvaZa.Core;

public class EnumCollectionToDayOfWeekNamedContainer : IValueConverter
{
    public static EnumCollectionToDayOfWeekNamedContainer Instance { get; } = new EnumCollectionToDayOfWeekNamedContainer();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is ObservableCollection<DayOfWeek> days)
        {
            return new ObservableCollection<DayOfWeekNamedContainer>(days.Select(day => new DayOfWeekNamedContainer(day)));
        }
        // Any other input, including null, is returned unchanged instead of causing an error.
        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is ObservableCollection<DayOfWeekNamedContainer> containers)
        {
            return new ObservableCollection<DayOfWeek>(containers.Select(container => container.EmbeddedEnum));
        }
        return value;
    }
}
