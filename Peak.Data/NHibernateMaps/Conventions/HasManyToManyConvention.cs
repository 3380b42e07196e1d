/*
 * Saves and updates on an owner cascade to its many-to-many members; deletes are not cascaded.
 */
namespace Peak.Data.NHibernateMaps.Conventions
{
	using FluentNHibernate.Conventions;
	using FluentNHibernate.Conventions.Instances;

	public class HasManyToManyConvention : IHasManyToManyConvention
	{
		public void Apply(IManyToManyCollectionInstance instance)
		{
			instance.Cascade.SaveUpdate();
		}
	}
}
