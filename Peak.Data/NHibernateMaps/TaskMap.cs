/*
 * Overrides automapping for Task: an identity key, a required Name and Status, three effort
 * values, references to a Story, a Project and an assignee, and a Changes collection that follows
 * the Task through saves and deletes.
 */
using System;
using System.Linq;

using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate;
using FluentNHibernate.Automapping;

using Peak.Core;

namespace Peak.Data.NHibernateMaps
{
    public class TaskMap : IAutoMappingOverride<Task>
    {
        public void Override(AutoMapping<Task> mapping)
        {
            // UnsavedValue(0) makes NHibernate treat a Task whose Id is 0 as new and insert it,
            // taking the key the database generates.
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();
            mapping.Map(x => x.Name).Not.Nullable();
            mapping.Map(x => x.Category);
            mapping.Map(x => x.Description);
            mapping.Map(x => x.Created);
            mapping.Map(x => x.CreatedBy);
            mapping.Map(x => x.CurrentEffort);
            mapping.Map(x => x.EstimatedEffort);
            mapping.Map(x => x.RemainingEffort);
            // Status is stored as the enum's integer; rows inserted without a status get
            // TaskStatus.ToDo.
            mapping.Map(x => x.Status).CustomType<TaskStatus>().Not.Nullable().Default(((int)TaskStatus.ToDo).ToString());
            mapping.References(x => x.Story);
            mapping.References(x => x.Project);
            mapping.References(x => x.AssignedTo);
            mapping.HasMany(x => x.Changes).Cascade.All();
        }        
    }
}
