/*
 * Names many-to-many tables by joining pluralized entity names with an underscore, such as
 * Stories_Tasks for Story and Task. Bidirectional names use both sides' entity types, and
 * unidirectional names use the owner and element type.
 */
namespace Peak.Data.NHibernateMaps.Conventions
{
	using FluentNHibernate.Conventions.Inspections;
	using Inflector.Net;

	public class ManyToManyTableNameConvention : FluentNHibernate.Conventions.ManyToManyTableNameConvention
	{
		protected override string GetBiDirectionalTableName(IManyToManyCollectionInspector collection, IManyToManyCollectionInspector otherSide)
		{
			return Inflector.Pluralize(collection.EntityType.Name) + "_" + Inflector.Pluralize(otherSide.EntityType.Name);
		}

		protected override string GetUniDirectionalTableName(IManyToManyCollectionInspector collection)
		{
			return Inflector.Pluralize(collection.EntityType.Name) + "_" + Inflector.Pluralize(collection.ChildType.Name);
		}
	}
}
