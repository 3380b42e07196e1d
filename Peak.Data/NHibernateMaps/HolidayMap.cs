/*
 * Maps Holiday with an identity id column named id, where 0 marks an unsaved object, plus plain
 * Start and End columns.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Conventions.Helpers;
using Peak.Core;

namespace Peak.Data.NHibernateMaps
{
    public class HolidayMap : IAutoMappingOverride<Holiday>
    {
        public void Override(AutoMapping<Holiday> mapping)
        {
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();

            mapping.Map(x => x.Start);
            mapping.Map(x => x.End);
        }
    }
}
