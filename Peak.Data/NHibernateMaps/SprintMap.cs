namespace Peak.Data.NHibernateMaps
{
	using Core;
	using FluentNHibernate.Automapping;
	using FluentNHibernate.Automapping.Alterations;

	public class SprintMap : IAutoMappingOverride<Sprint>
	{
		public void Override(AutoMapping<Sprint> mapping)
		{
			// Identity here replaces the hi/lo generator from PrimaryKeyConvention.
			mapping.Id(x => x.Id).UnsavedValue(0).GeneratedBy.Identity();


			mapping.Map(x => x.Name).Not.Nullable();
			mapping.Map(x => x.Description);
			mapping.Map(x => x.Start);
			mapping.Map(x => x.End);
			mapping.Map(x => x.Created).Not.Nullable();
			mapping.Map(x => x.CreatedBy);

			mapping.Map(x => x.CurrentEffort);
			mapping.Map(x => x.EstimatedVelocity);
			mapping.Map(x => x.RealVelocity);
			mapping.Map(x => x.EstimatedEffort);
			mapping.Map(x => x.RemainingEffort);
			// Stored as the enum's int; the column default is the Planning value as text.
			mapping.Map(x => x.Status).CustomType<SprintStatus>().Not.Nullable().Default(((int)SprintStatus.Planning).ToString());


			mapping.HasMany(x => x.Stories);
			// Burndown entries are saved and deleted with their sprint.
			mapping.HasMany(x=>x.Burndown).Cascade.All();

			// Saving a sprint saves its project; deleting a sprint leaves the project in place.
			mapping.References(x => x.Project).Cascade.SaveUpdate();
		}
	}
}
