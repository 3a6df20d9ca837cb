/*
 * Wraps a DayOfWeek value and supplies its display name from the localized project resources by
 * overriding the base container's resource lookup.
 */
using System;
using EvvaZa.Core.Properties;

namespace EvvaZa.Core
{
    public class DayOfWeekNamedContainer : NamedContainerBase<DayOfWeek>
    {
        public DayOfWeekNamedContainer(DayOfWeek e) : base(e)
        {
        }

        protected override string GetNameFromResources()
        {
            // Each of the seven defined days maps to its own resource string, and any other value
            // cast to DayOfWeek, such as (DayOfWeek)7, throws ArgumentOutOfRangeException.
            return EmbeddedEnum switch
            {
                DayOfWeek.Monday => Resources.Monday,
                DayOfWeek.Tuesday => Resources.Tuesday,
                DayOfWeek.Wednesday => Resources.Wednesday,
                DayOfWeek.Thursday => Resources.Thursday,
                DayOfWeek.Friday => Resources.Friday,
                DayOfWeek.Saturday => Resources.Saturday,
                DayOfWeek.Sunday => Resources.Sunday,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
