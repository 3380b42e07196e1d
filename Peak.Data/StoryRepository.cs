/*
 * Builds one NHibernate criteria query for a project's stories from a StoryFilter and returns one
 * page of matches together with the total number of matches. The quick-filter, project, status and
 * sprint restrictions are added first. The criteria is then cloned into a row-count query before
 * paging and ordering are applied, so the count covers every match rather than only the page. Both
 * queries run in the same session, and their results are combined into a Page<Story>.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.LambdaExtensions;
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Data.NHibernate;

namespace Peak.Data
{
    public class StoryRepository : NHibernateRepositoryWithTypedId<Story, int>, IStoryRepository
    {
        public Page<Story> GetPage(StoryFilter filter)
        {
            var c = Session.CreateCriteria(typeof(Story));
            // A quick filter that is only whitespace adds no restriction.
            if (filter.QuickFilter != null && filter.QuickFilter.Trim() != string.Empty)
            {
                // Tokens are split on single spaces.
                var tokens = filter.QuickFilter.Split(' ');
                // A story matches if all tokens appear in one field, or if its id equals a numeric
                // token. For example, "login 42" matches a story whose Name contains both "login"
                // and "42", or whose Description or Category contains both, or whose Id is 42.
                var disj = Restrictions.Disjunction();

                //Summary like
                var nameConj = Restrictions.Conjunction();
                foreach (var token in tokens)
                {
                    
                    nameConj.Add(SqlExpression.InsensitiveLike<Story>(q => q.Name, token, MatchMode.Anywhere));
                }
                disj.Add(nameConj);
                var descrConj = Restrictions.Conjunction();
                foreach (var token in tokens)
                {
                    descrConj.Add(SqlExpression.InsensitiveLike<Story>(q => q.Description, token, MatchMode.Anywhere));
                }
                disj.Add(descrConj);

                //Category like
                var categoryConj = Restrictions.Conjunction();
                foreach (var token in tokens)
                {
                    categoryConj.Add(SqlExpression.InsensitiveLike<Story>(q => q.Category, token, MatchMode.Anywhere));
                }
                disj.Add(categoryConj);

                //Story IDs
                var idDisj = Restrictions.Disjunction();
                var hasIds = false;
                foreach (var idStr in tokens)
                {
                    int id;
                    if (int.TryParse(idStr, out id))
                    {
                        idDisj.Add<Story>(f => f.Id == id);
                        hasIds = true;
                    }
                }
                // The id group, any one of the ids, is added only when some token is numeric.
                if (hasIds)
                    disj.Add(idDisj);

                c.Add(disj);
            }

            //Filter by project
            c.Add<Story>(f => f.Project.Id == filter.ProjectId);

            //Filter by status
            if (filter.Status != FilterStoryStatus.None)
            {
                var statusDisj = Restrictions.Disjunction();
                if (filter.Status.HasFlag(FilterStoryStatus.ToDo)) 
                    statusDisj.Add<Story>(f => f.Status == StoryStatus.ToDo);
                if (filter.Status.HasFlag(FilterStoryStatus.Verify))
                    statusDisj.Add<Story>(f => f.Status == StoryStatus.Verify);
                if (filter.Status.HasFlag(FilterStoryStatus.InProgress))
                    statusDisj.Add<Story>(f => f.Status == StoryStatus.InProgress);
                if (filter.Status.HasFlag(FilterStoryStatus.Done))
                    statusDisj.Add<Story>(f => f.Status == StoryStatus.Done);

                c.Add(statusDisj);
            }

            
            //Filter by Sprint
            if (filter.AssignedToSprint != null)
            {
                // A null AssignedToSprint means stories are returned whether or not they have a
                // sprint.
                if(filter.AssignedToSprint.Value)
                    c.Add<Story>(f => f.Sprint != null);
                else
                    c.Add<Story>(f => f.Sprint == null);

            }


            // Cloning at this point copies the restrictions but not the paging or ordering added
            // below, so the row count is not limited to one page.
            var countCriteria = c.Clone() as ICriteria;
            countCriteria.SetProjection(Projections.RowCount());

            //Sort and paginate data
            if (filter.PageSize != null)
            {
                // Page numbers start at zero: page 2 with a size of 20 skips 40 rows. A null
                // PageSize returns every match.
                c.SetFirstResult(filter.Page * filter.PageSize.Value);
                c.SetMaxResults(filter.PageSize.Value);
            }
            Func<string, Order> sortFn = Order.Asc;
            if (filter.SortDirection == SortDirection.Desc)
                sortFn = Order.Desc;
            switch (filter.SortOrder)
            {
                case StorySortOrder.Id:
                    c.AddOrder<Story>(f => f.Id, sortFn);
                    break;
                case StorySortOrder.Name:
                    c.AddOrder<Story>(f => f.Name, sortFn);
                    break;
                case StorySortOrder.Sprint:
                    Sprint sprint = null;
                    // The alias joins Sprint so that the order can use the sprint's Name.
                    c.CreateAlias<Story>(f => f.Sprint, () => sprint);
                    c.AddOrder(() => sprint.Name, sortFn);
                    break;
                case StorySortOrder.Priority:
                    // Name is a secondary key in the same direction, so ties on the primary key
                    // come back in a stable order.
                    c.AddOrder<Story>(f => f.Priority, sortFn).AddOrder<Story>(f => f.Name, sortFn);
                    break;
                case StorySortOrder.Status:
                    c.AddOrder<Story>(f => f.Status, sortFn).AddOrder<Story>(f => f.Name, sortFn);
                    break;
                case StorySortOrder.Category:
                    c.AddOrder<Story>(f => f.Category, sortFn).AddOrder<Story>(f => f.Name, sortFn);
                    break;
                case StorySortOrder.StoryPoints:
                    c.AddOrder<Story>(f => f.StoryPoints, sortFn).AddOrder<Story>(f => f.Name, sortFn);
                    break;
                default:
                    // Any sort order without a case here is rejected.
                    throw new ArgumentOutOfRangeException();
            }

            var res = c.List();
            var cnt = countCriteria.List();


            // The row-count projection yields a single row, so its first element is the total
            // number of matches.
            return new Page<Story>() { Results = res.OfType<Story>().ToArray(), TotalCount = (int)cnt[0] };
        }

    }
}
