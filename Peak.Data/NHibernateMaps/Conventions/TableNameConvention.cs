/*
 * Sets each class's table to its pluralized class name, so Sprint maps to Sprints.
 */
namespace Peak.Data.NHibernateMaps.Conventions
{
	using FluentNHibernate.Conventions;
	using FluentNHibernate.Conventions.Instances;
	using Inflector.Net;

	public class TableNameConvention : IClassConvention
	{
		public void Apply(IClassInstance instance)
		{
			instance.Table(Inflector.Pluralize(instance.EntityType.Name));
		}
	}
}
