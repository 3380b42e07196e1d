/*
 * Every identifier column is named Id and treats 0 as unsaved, with HiLo generation using max lo
 * 1000.
 */
namespace Peak.Data.NHibernateMaps.Conventions
{
	using FluentNHibernate.Conventions;
	using FluentNHibernate.Conventions.Instances;

	public class PrimaryKeyConvention : IIdConvention
	{
		public void Apply(IIdentityInstance instance)
		{
			instance.Column("Id");
			instance.UnsavedValue("0");
			instance.GeneratedBy.HiLo("1000");
		}
	}
}
