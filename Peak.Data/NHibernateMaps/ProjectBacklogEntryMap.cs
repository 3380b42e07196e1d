/*
 * Gives ProjectBacklogEntry database identity ids with 0 as unsaved, and makes StoryPointsAdded
 * and StoryPointsLeft non-nullable columns.
 */
namespace Peak.Data.NHibernateMaps
{
	using FluentNHibernate.Automapping;
	using FluentNHibernate.Automapping.Alterations;
	using Peak.Core;

	public class ProjectBacklogEntryMap : IAutoMappingOverride<ProjectBacklogEntry>
	{
		public void Override(AutoMapping<ProjectBacklogEntry> mapping)
		{
			mapping.Id(x => x.Id).UnsavedValue(0).GeneratedBy.Identity();
			mapping.Map(x => x.StoryPointsAdded).Not.Nullable();
			mapping.Map(x => x.StoryPointsLeft).Not.Nullable();
		}
	}
}
