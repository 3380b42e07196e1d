/*
 * Overrides automapping for User: an identity key, a required UserName and Password, references to
 * a default project and a Profile, and a many-to-many link to Roles.
 */
using System;
using System.Linq;

using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate;
using FluentNHibernate.Automapping;

using Peak.Core;

namespace Peak.Data.NHibernateMaps
{
    public class UserMap : IAutoMappingOverride<User>
    {
        public void Override(AutoMapping<User> mapping)
        {
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();
            // Unique adds a unique constraint, so no two stored users can share a UserName.
            mapping.Map(x => x.UserName).Not.Nullable().Unique();
            mapping.Map(x => x.Password).Not.Nullable();
            mapping.Map(x => x.FirstName);
            mapping.Map(x => x.LastName);
            mapping.Map(x => x.Email);
            mapping.References(x => x.DefaultProject);
            mapping.HasManyToMany(x => x.Roles);
            // A User without a Profile can't be stored; Cascade.All saves and deletes the Profile
            // along with the User.
            mapping.References(x => x.Profile).Cascade.All().Not.Nullable();
        }        
    }
}
