/*
 * Runs NHibernate criteria queries over tasks, returning either a filtered, sorted page or a
 * story's distinct categories. GetPage always limits results to the filter's project. It adds
 * assignee, story, sprint, quick-filter and status restrictions only when the matching filter
 * field is set. A row-count copy is cloned before paging and ordering are applied, so TotalCount
 * counts every matching task while Results holds a single page.
 */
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

		public Page<Task> GetPage(TaskFilter filter)
		{
			var criteria = Session.CreateCriteria(typeof(Task));
			criteria.Add<Task>(f => f.Project.Id == filter.ProjectId);

			//Filter by user
			if (filter.AssignedTo != null)
			{
				criteria.CreateAlias("AssignedTo", "u");
				// No wildcards are added, so apart from case the user name must match AssignedTo
				// as given.
				criteria.Add(Restrictions.InsensitiveLike("u.UserName", filter.AssignedTo));
			}

			//Filter by story; 0 means every story of the project
			if (filter.StoryId != 0)
			{
				criteria.Add(Restrictions.Eq("Story.Id", (int)filter.StoryId));
			}

			//Filter by sprint
			if (filter.SprintId != null)
			{
				criteria.CreateAlias("Story", "s");
				criteria.Add(Restrictions.Eq("s.Sprint.Id", filter.SprintId.Value));
			}

			//Filter by quickfilter
			if (filter.QuickFilter != null && filter.QuickFilter.Trim() != string.Empty)
			{
				// A task matches when every keyword occurs in its name, or every keyword occurs in
				// its description, or its Id equals the numeric keywords. For "login 42", that is
				// a name containing both, a description containing both, or Id 42.
				string[] keywords = filter.QuickFilter.Split(' ');

				var disjunction = Restrictions.Disjunction();
				var nameSearch = Restrictions.Conjunction();
				foreach (string keyword in keywords)
				{
					nameSearch.Add(SqlExpression.InsensitiveLike<Task>(p => p.Name, keyword, MatchMode.Anywhere));
				}
				disjunction.Add(nameSearch);

				var descriptionSearch = Restrictions.Conjunction();
				foreach (string keyword in keywords)
				{
					descriptionSearch.Add(SqlExpression.InsensitiveLike<Task>(p => p.Description, keyword, MatchMode.Anywhere));
				}
				disjunction.Add(descriptionSearch);

				var idSearch = Restrictions.Conjunction();
				bool hasAnyId = false;
				foreach (string keyword in keywords)
				{
					int id;
					if(int.TryParse(keyword,out id))
					{
						idSearch.Add<Task>(f=>f.Id == id);
						hasAnyId = true;
					}
				}
				
				// Leaving out an empty conjunction stops a text-only filter from matching every
				// task through the Id branch.
				if(hasAnyId)
					disjunction.Add(idSearch);
				
				criteria.Add(disjunction);
			}

            // None is treated as "no status filter"; any other value adds one Eq per set flag.
            if (filter.Status != FilterTaskStatus.None)
            {
                var statusDisjunction = Restrictions.Disjunction();
                if ((filter.Status & FilterTaskStatus.ToDo) == FilterTaskStatus.ToDo)
                    statusDisjunction.Add<Task>(f => f.Status == TaskStatus.ToDo);

                if ((filter.Status & FilterTaskStatus.Done) == FilterTaskStatus.Done)
                    statusDisjunction.Add<Task>(f => f.Status == TaskStatus.Done);

                if ((filter.Status & FilterTaskStatus.InProgress) == FilterTaskStatus.InProgress)
                    statusDisjunction.Add<Task>(f => f.Status == TaskStatus.InProgress);

                criteria.Add(statusDisjunction);
            }

			var countCriteria = criteria.Clone() as ICriteria;
			countCriteria.SetProjection(Projections.RowCount());

			if (filter.PageSize != null)
			{
				// Page is zero-based: Page 2 with PageSize 20 skips 40 rows and returns at most
				// 20, and a null PageSize returns every row.
				criteria.SetFirstResult(filter.Page * filter.PageSize.Value);
				criteria.SetMaxResults(filter.PageSize.Value);
			}

			System.Func<string, Order> order = Order.Asc;
			if (filter.SortDirection == SortDirection.Desc)
				order = Order.Desc;

			switch (filter.SortOrder)
			{
				// Within a status, Name breaks ties, sorted in the same direction.
				case TaskSortOrder.Status:
					criteria
						.AddOrder<Task>(f => f.Status, order)
						.AddOrder<Task>(f => f.Name, order);
					break;
				default:
					criteria.AddOrder<Task>(f => f.Name, order);
					break;
			}

			// The row-count projection yields a single row whose first value is the total.
			var count = countCriteria.List();

			return new Page<Task>()
			{
				Results = criteria.List<Task>().ToArray(),
				TotalCount = (int)count[0],
			};

		}

		/// <summary>
		/// Returns each distinct non-null Category among the tasks of a single story.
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
