/*
 * Customizes the automapped Bug with an identity id where 0 means unsaved, a required name and
 * status, and many-to-one links to its story, project and assigned user. It also maps a
 * one-to-many list of changes.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Conventions.Helpers;
using NHibernate.Mapping;
using NHibernate.UserTypes;
using Peak.Core;

namespace Peak.Data.NHibernateMaps
{	
    public class BugMap : IAutoMappingOverride<Bug>
    {
        public void Override(AutoMapping<Bug> mapping)
        {
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();

            mapping.Map(x => x.Name).Not.Nullable();
            mapping.Map(x => x.Category);
            mapping.Map(x => x.Description);
            mapping.Map(x => x.Created);
            mapping.Map(x => x.CreatedBy);
            mapping.Map(x => x.CurrentEffort);
            mapping.Map(x => x.EstimatedEffort);
            mapping.Map(x => x.RemainingEffort);

            // The status is required, and the column default is the numeric value of ToDo, so rows
            // inserted without it start as ToDo.
            mapping.Map(x => x.Status).CustomType(typeof(BugStatus)).Not.Nullable().Default(((int)BugStatus.ToDo).ToString());
            mapping.References(x => x.Story);
            mapping.References(x => x.Project);

            mapping.References(x => x.AssignedTo);
            // Cascade.All makes saves, updates and deletes of a bug carry through to its change
            // records, so changes need no separate save.
            mapping.HasMany(x => x.Changes).Cascade.All();
        }
    }
}
