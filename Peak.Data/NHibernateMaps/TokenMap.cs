/*
 * Overrides automapping for Token: a database-generated key, with 0 marking unsaved tokens, and
 * TokenId, ValidDate and Created columns that can't be null.
 */
using System;

using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate;
using FluentNHibernate.Automapping;

using Peak.Core;

namespace Peak.Data.NHibernateMaps
{
    public class TokenMap : IAutoMappingOverride<Token>
    {
        public void Override(AutoMapping<Token> mapping)
        {
            mapping.Id(x => x.Id, "id").UnsavedValue(0).GeneratedBy.Identity();
            mapping.Map(x => x.TokenId).Not.Nullable();
            mapping.Map(x => x.ValidDate).Not.Nullable();
            mapping.Map(x => x.Created).Not.Nullable();
        }        
    }
}
