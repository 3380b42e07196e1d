/*
 * Customizes the automapped Calendar with an identity id named id, where 0 means unsaved, one
 * mapped column for each weekday, and a one-to-many holiday list.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Conventions.Helpers;
using Peak.Core;

namespace Peak.Data.NHibernateMaps
{
    public class CalendarMap : IAutoMappingOverride<Calendar>
    {
        public void Override(AutoMapping<Calendar> mapping)
        {
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();

            mapping.Map(x => x.Monday);
            mapping.Map(x => x.Tuesday);
            mapping.Map(x => x.Wednesday);
            mapping.Map(x => x.Thursday);
            mapping.Map(x => x.Friday);
            mapping.Map(x => x.Saturday);
            mapping.Map(x => x.Sunday);

            // Cascade.All saves, updates and deletes holidays together with their calendar.
            mapping.HasMany(x => x.Holidays).Cascade.All();
        }
    }
}
