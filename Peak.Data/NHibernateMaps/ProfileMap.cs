/*
 * Gives Profile database identity ids with 0 as unsaved, and maps DefaultProject as a many-to-one
 * reference.
 */
namespace Peak.Data.NHibernateMaps
{
	using FluentNHibernate.Automapping;
	using FluentNHibernate.Automapping.Alterations;
	using Peak.Core;

	public class ProfileMap : IAutoMappingOverride<Profile>
	{
		public void Override(AutoMapping<Profile> mapping)
		{
			mapping.Id(x => x.Id).UnsavedValue(0).GeneratedBy.Identity();

			mapping.References(x=>x.DefaultProject);
		}
	}
}
