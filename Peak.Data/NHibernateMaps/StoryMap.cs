/*
 * Overrides automapping for Story: an identity key, required Name, Created, Priority and Status
 * columns, references to a Project and a Sprint, and Tasks, Bugs and Changes collections that
 * follow the Story through saves and deletes.
 */
using System;
using System.Linq;
using NHibernate.LambdaExtensions;

using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate;
using FluentNHibernate.Automapping;
using FluentNHibernate.Mapping;


using Peak.Core;


namespace Peak.Data.NHibernateMaps
{
    public class StoryMap : IAutoMappingOverride<Story>
    {
        public void Override(AutoMapping<Story> mapping)
        {
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();
            mapping.Map(x => x.Name).Not.Nullable();
            mapping.Map(x => x.Category);
            mapping.Map(x => x.Created).Not.Nullable();
            mapping.Map(x => x.CreatedBy);            
            mapping.Map(x => x.Description);
            mapping.Map(x => x.HowToDemo);
            // The column default is the text "0", so a row inserted without a priority starts at
            // 0.
            mapping.Map(x => x.Priority).Not.Nullable().Default(0.ToString());
            mapping.Map(x => x.StoryPoints);
            // Status is stored as the enum's integer, so the default is StoryStatus.ToDo cast to
            // int and written as text.
            mapping.Map(x => x.Status).CustomType<StoryStatus>().Not.Nullable().Default(((int)StoryStatus.ToDo).ToString());           
            mapping.References(x => x.Project);
            mapping.References(x => x.Sprint);            
            // Cascade.All passes save, update and delete from the Story to each of its Tasks, so
            // deleting a Story removes its Tasks too; the next two lines do the same for Bugs and
            // Changes.
            mapping.HasMany(x => x.Tasks).Cascade.All();
            mapping.HasMany(x => x.Bugs).Cascade.All();
            mapping.HasMany(x => x.Changes).Cascade.All();
        }        
    }
}
