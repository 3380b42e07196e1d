/*
 * Gives SprintBacklogEntry database identity ids with 0 as unsaved, and makes its Date and Effort
 * columns non-nullable.
 */
using System;

namespace Peak.Data.NHibernateMaps
{
	using FluentNHibernate.Automapping;
	using FluentNHibernate.Automapping.Alterations;
	using FluentNHibernate.Mapping;
	using Peak.Core;

	public class SprintBacklogEntryMap : IAutoMappingOverride<SprintBacklogEntry>
	{
		public void Override(AutoMapping<SprintBacklogEntry> mapping)
		{
			mapping.Id(x => x.Id).UnsavedValue(0).GeneratedBy.Identity();
			mapping.Map(x => x.Date).Not.Nullable();
			mapping.Map(x => x.Effort).Not.Nullable();
		}
	}
}
