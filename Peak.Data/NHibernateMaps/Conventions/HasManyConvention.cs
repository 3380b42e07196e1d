/*
 * Names a one-to-many key column after the owning entity, so Sprint's collections use SprintFk.
 */
namespace Peak.Data.NHibernateMaps.Conventions
{
	using FluentNHibernate.Conventions;
	using FluentNHibernate.Conventions.Instances;

	public class HasManyConvention : IHasManyConvention
	{
		public void Apply(IOneToManyCollectionInstance instance)
		{
			instance.Key.Column(instance.EntityType.Name + "Fk");
		}
	}
}
