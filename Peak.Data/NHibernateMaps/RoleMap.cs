/*
 * Overrides automapping for Role: a database-generated identity key where an Id of 0 marks an
 * unsaved Role, and a required Name column.
 */
using System;

using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate;
using FluentNHibernate.Automapping;

using Peak.Core;


namespace Peak.Data.NHibernateMaps
{
    public class RoleMap : IAutoMappingOverride<Role>
    {
        public void Override(AutoMapping<Role> mapping)
        {            
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();
            mapping.Map(x => x.Name).Not.Nullable();        
        }        
    }
}
