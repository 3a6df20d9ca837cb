/*
 * Marks a property as carrying a date and time format string; the attribute holds no data.
 */
using System;

namespace EvvaZa.Core
{
    [AttributeUsage(AttributeTargets.Property)]
    public class DateAndTimeFormatStringAttribute : Attribute;
}
