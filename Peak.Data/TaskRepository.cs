namespace Peak.Data
{
	using System.Collections.Generic;
	using System.Linq;
	using Core;
	using Core.DataInterfaces;
	using NHibernate;
	using NHibernate.Criterion;
	using NHibernate.LambdaExtensions;
	using SharpArch.Data.NHibernate;

	public class TaskRepository : NHibernateRepositoryWithTypedId<Task, int>, ITaskRepository
	{
		#region Methods

		/// <summary>
		/// Builds one criteria for the filter, clones it for the row count before paging and
		/// ordering are added, and returns one page plus the total match count.
		/// </summary>
		public Page<Task> GetPage(TaskFilter filter)
		{
			var taskMapping = Session.CreateCriteria(typeof(Task));
			taskMapping.Add<Task>(f => f.Project.Id == filter.ProjectId);

			//Filter by user
			if (filter.AssignedTo != null)
			{
				// InsensitiveLike with no match mode, so AssignedTo is matched as a whole user
				// name, not a substring.
				taskMapping.CreateAlias("AssignedTo", "u");
				taskMapping.Add(Restrictions.InsensitiveLike("u.UserName", filter.AssignedTo));
			}

			//Filter by story; 0 means every story of the project
			if (filter.StoryId != 0)
			{
				taskMapping.Add(Restrictions.Eq("Story.Id", (int)filter.StoryId));
			}

			//Filter by sprint
			if (filter.SprintId != null)
			{
				taskMapping.CreateAlias("Story", "s");
				taskMapping.Add(Restrictions.Eq("s.Sprint.Id", filter.SprintId.Value));
			}

			//Filter by quickfilter
			if (filter.QuickFilter != null && filter.QuickFilter.Trim() != string.Empty)
			{
				// Split on single spaces keeps empty entries, so "a  b" yields an empty keyword,
				// which matches anywhere.
				string[] keywords = filter.QuickFilter.Split(' ');

				// A task matches if every keyword is in its name, or every keyword is in its
				// description, or every numeric keyword equals its id.
				var todisjunction = Restrictions.Disjunction();
				var conjunction = Restrictions.Conjunction();
				foreach (string keyword in keywords)
				{
					conjunction.Add(SqlExpression.InsensitiveLike<Task>(p => p.Name, keyword, MatchMode.Anywhere));
				}
				todisjunction.Add(conjunction);

				var conjunction3 = Restrictions.Conjunction();
				foreach (string keyword in keywords)
				{
					conjunction3.Add(SqlExpression.InsensitiveLike<Task>(p => p.Description, keyword, MatchMode.Anywhere));
				}
				todisjunction.Add(conjunction3);

				var conjunction2 = Restrictions.Conjunction();
				bool hasids = false;
				foreach (string keyword in keywords)
				{
					int id;
					if(int.TryParse(keyword,out id))
					{
						conjunction2.Add<Task>(f=>f.Id == id);
						hasids = true;
					}
				}
				
				// Only added when a keyword parsed as an int; two different numbers can never both
				// equal one id, so that branch then matches nothing.
				if(hasids)
					todisjunction.Add(conjunction2);
				
				taskMapping.Add(todisjunction);
			}

            // None is treated as "no status filter"; any other value adds one Eq per set flag.
            if (filter.Status != FilterTaskStatus.None)
            {
                var statusdisjunction = Restrictions.Disjunction();
                if ((filter.Status & FilterTaskStatus.ToDo) == FilterTaskStatus.ToDo)
                    statusdisjunction.Add<Task>(f => f.Status == TaskStatus.ToDo);

                if ((filter.Status & FilterTaskStatus.Done) == FilterTaskStatus.Done)
                    statusdisjunction.Add<Task>(f => f.Status == TaskStatus.Done);

                if ((filter.Status & FilterTaskStatus.InProgress) == FilterTaskStatus.InProgress)
                    statusdisjunction.Add<Task>(f => f.Status == TaskStatus.InProgress);

                taskMapping.Add(statusdisjunction);
            }

			// Cloned before paging and ordering so the count covers every match, not just this
			// page.
			var countMapping = taskMapping.Clone() as ICriteria;
			countMapping.SetProjection(Projections.RowCount());

			if (filter.PageSize != null)
			{
				// Page is zero-based: page 2 with size 20 skips 40 rows. A null PageSize returns
				// every match.
				taskMapping.SetFirstResult(filter.Page * filter.PageSize.Value);
				taskMapping.SetMaxResults(filter.PageSize.Value);
			}

			var aggregator = new System.Func<string, Order>(Order.Asc);
			if (filter.SortDirection == SortDirection.Desc)
				aggregator = new System.Func<string, Order>(Order.Desc);

			switch (filter.SortOrder)
			{
				// Name is the tie-breaker within a status, using the same direction.
				case TaskSortOrder.Status:
					taskMapping
						.AddOrder<Task>(f => f.Status, aggregator)
						.AddOrder<Task>(f => f.Name, aggregator);
					break;
				default:
					taskMapping.AddOrder<Task>(f => f.Name, aggregator);
					break;
			}

			// RowCount yields a single row holding an int, hence count[0] cast below.
			var count = countMapping.List();

			return new Page<Task>()
			{
				Results = taskMapping.List<Task>().ToArray(),
				TotalCount = (int)count[0],
			};

		}

		/// <summary>
		/// Distinct non-null categories used by tasks of one story; the order is whatever the
		/// database returns.
		/// </summary>
		public IList<string> GetCategories(int storyId)
		{
			var criteria = this.Session.CreateCriteria(typeof(Task))
				.SetProjection(Projections.Distinct(Projections.Property("Category")));

			criteria.Add<Task>(f=>f.Story.Id == storyId);
			criteria.Add(Restrictions.IsNotNull("Category"));
			return criteria.List<string>();
		}
		#endregion
	}
}
