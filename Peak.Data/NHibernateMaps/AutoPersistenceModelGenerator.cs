/*
 * Builds the Fluent NHibernate auto-mapping model for the domain assembly that holds Story. Only
 * types implementing the generic IEntityWithTypedId<> interface are mapped. The project's naming
 * and cascade conventions are registered, and the Entity base classes are not mapped as types of
 * their own. The IAutoMappingOverride classes in this assembly are then applied per entity on top
 * of the conventions.
 */
namespace Peak.Data.NHibernateMaps
{
	using System;
	using System.Linq;
	using Core;
	using FluentNHibernate;
	using FluentNHibernate.Automapping;
	using FluentNHibernate.Mapping;
	using SharpArch.Core.DomainModel;
	using SharpArch.Data.NHibernate.FluentNHibernate;

	///<summary>
	/// Enables auto-auto persistence model generation.
	/// Be sure to update the <see cref="GetAutoMappingFilter"/> method that specifies which
	/// types are auto-mapped.
	///</summary>
	public class AutoPersistenceModelGenerator : IAutoPersistenceModelGenerator
	{
		public AutoPersistenceModel Generate()
		{
			var mappings =
				new AutoPersistenceModel();

			mappings.AddEntityAssembly(typeof(Story).Assembly).Where(GetAutoMappingFilter);
			mappings.Conventions.Setup(GetConventions());
			mappings.Setup(GetSetup());
			// Marking these as ignored bases keeps them out of the mapping as classes of their
			// own, so their members, such as Id, are mapped into each entity's own table.
			mappings.IgnoreBase<Entity>();
			mappings.IgnoreBase(typeof(EntityWithTypedId<>));

			mappings.UseOverridesFromAssemblyOf<AutoPersistenceModelGenerator>();

			return mappings;
		}

		private Action<AutoMappingExpressions> GetSetup()
		{
			return c =>
					{
						// Any member named Id becomes the identifier; PrimaryKeyConvention then
						// sets its column, unsaved value and generator.
						c.FindIdentity = type => type.Name == "Id";
					};
		}

		private System.Action<FluentNHibernate.Conventions.IConventionFinder> GetConventions()
		{
			return c =>
				{
					c.Add<Peak.Data.NHibernateMaps.Conventions.ForeignKeyConvention>();
					c.Add<Peak.Data.NHibernateMaps.Conventions.HasManyConvention>();
					c.Add<Peak.Data.NHibernateMaps.Conventions.HasManyToManyConvention>();
					c.Add<Peak.Data.NHibernateMaps.Conventions.ManyToManyTableNameConvention>();
					c.Add<Peak.Data.NHibernateMaps.Conventions.PrimaryKeyConvention>();
					c.Add<Peak.Data.NHibernateMaps.Conventions.ReferenceConvention>();
					c.Add<Peak.Data.NHibernateMaps.Conventions.TableNameConvention>();
				};
		}
		/// <summary>
		/// Determines whether the type should be subject to auto-mapping.
		/// </summary>
		/// <param name="t">The type.</param>
		/// <returns></returns>
		private bool GetAutoMappingFilter(Type t)
		{
			// Matches closed forms such as IEntityWithTypedId<int>.
			return t.GetInterfaces().Any(x =>
				x.IsGenericType &&
				x.GetGenericTypeDefinition() == typeof(IEntityWithTypedId<>));
		}
	}
}
