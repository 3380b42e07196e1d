/*
 * Names foreign keys by appending Fk to the property name, or to the type name when there is no
 * property.
 */
namespace Peak.Data.NHibernateMaps.Conventions
{
	using System;
	using Inflector.Net;
	using FluentNHibernate;

	public class ForeignKeyConvention : FluentNHibernate.Conventions.ForeignKeyConvention
	{
		protected override string GetKeyName(Member property, Type type)
		{
			if (property == null)
				return type.Name + "Fk";

			return property.Name + "Fk";
		}
	}
}
