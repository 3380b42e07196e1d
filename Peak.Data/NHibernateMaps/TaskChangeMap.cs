/*
 * Overrides the automapped TaskChange so that the id is a database identity column named id, with
 * 0 marking unsaved objects. Type is stored through the TaskChangeType custom type and may never
 * be null.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Conventions.Helpers;
using Peak.Core;

namespace Peak.Data.NHibernateMaps
{
	public class TaskChangeMap : IAutoMappingOverride<TaskChange>
    {
        public void Override(AutoMapping<TaskChange> mapping)
        {
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();

            mapping.Map(x => x.Date);
            mapping.Map(x => x.NewValue);
            mapping.Map(x => x.OldValue);

            mapping.Map(x => x.Type).CustomType(typeof (TaskChangeType)).Not.Nullable();
        }
    }
}
