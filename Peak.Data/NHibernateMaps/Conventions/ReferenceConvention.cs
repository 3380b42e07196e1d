/*
 * Names a many-to-one column after its property plus Fk, so Project becomes ProjectFk.
 */
namespace Peak.Data.NHibernateMaps.Conventions
{
	using FluentNHibernate.Conventions;
	using FluentNHibernate.Conventions.Instances;

	public class ReferenceConvention : IReferenceConvention
	{
		public void Apply(IManyToOneInstance instance)
		{
			instance.Column(instance.Property.Name + "Fk");
		}
	}
}
