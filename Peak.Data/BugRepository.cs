/*
 * Builds one filtered, sorted and optionally paged query over the bugs of a single project, and
 * returns both the requested slice and the count of all matching bugs. GetPage starts from an
 * NHibernate criteria limited to the filter's project and adds a restriction for each filter field
 * that is set. It then clones the criteria for a row count before paging and ordering are applied.
 * Both queries run on the repository's current session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.LambdaExtensions;
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Data.NHibernate;

namespace Peak.Data{
    public class BugRepository : NHibernateRepositoryWithTypedId<Bug, int>, IBugRepository
    {
        /// <summary>
        /// Top-level criteria are joined with AND, so every field that is set narrows the result
        /// further. A null assignee or sprint, a blank quick filter, or a status of None adds
        /// nothing.
        /// </summary>
        public Page<Bug> GetPage(BugFilter filter)
        {
            ICriteria criteria = Session.CreateCriteria(typeof(Bug));
            criteria.Add<Bug>(f => f.Project.Id == filter.ProjectId);

            if (filter.AssignedTo != null)
            {
                // The alias joins the assigned user so that its user name can be matched. The
                // filter value is used as the LIKE pattern as given, ignoring case, so any
                // wildcards must come from the caller.
                criteria.CreateAlias("AssignedTo", "u");
                criteria.Add(Restrictions.InsensitiveLike("u.UserName", filter.AssignedTo));
            }

            // A story id of 0 means every story of the project.
            if (filter.StoryId != 0)
            {
                criteria.Add(Restrictions.Eq("Story.Id", (int)filter.StoryId));
            }

            if (filter.SprintId != null)
            {
                // The sprint is reached through the bug's story, and the alias is an inner join,
                // so bugs without a story drop out once a sprint is chosen.
                criteria.CreateAlias("Story", "s");
                criteria.Add(Restrictions.Eq("s.Sprint.Id", filter.SprintId.Value));
            }

            if (filter.QuickFilter != null && filter.QuickFilter.Trim() != string.Empty)
            {
                // A bug matches when its name contains every word, or its description contains
                // every word, or its id equals each numeric word. Text comparisons ignore case and
                // match anywhere. For "crash 42", a bug named "Crash on save" fails the name
                // branch because it lacks "42", while bug 42 matches through the id branch.
                string[] words = filter.QuickFilter.Split(' ');

                Disjunction disjunction = Restrictions.Disjunction();
                Conjunction nameSearch = Restrictions.Conjunction();
                foreach (string w in words) nameSearch.Add(SqlExpression.InsensitiveLike<Bug>(p => p.Name, w, MatchMode.Anywhere));
                disjunction.Add(nameSearch);
                
                Conjunction descriptionSearch = Restrictions.Conjunction();
                foreach (string w in words) descriptionSearch.Add(SqlExpression.InsensitiveLike<Bug>(p => p.Description, w, MatchMode.Anywhere)); 
                disjunction.Add(descriptionSearch);

                Conjunction idSearch = Restrictions.Conjunction();
                // The id branch is added only when at least one word parses as an integer, since
                // an empty conjunction would not restrict anything.
                bool hasAnyId = false;
                foreach (string w in words)
                {
                    int id;
                    if (int.TryParse(w, out id)) {
                        idSearch.Add<Bug>(p => p.Id == id);
                        hasAnyId = true;
                    }
                }
                if (hasAnyId) disjunction.Add(idSearch);
                criteria.Add(disjunction);
            }

            // Status is a flag set: each selected flag adds an OR branch, e.g. ToDo|ReadyForTest keeps
            // bugs that are ToDo or ReadyForTest. No flag at all leaves the list unfiltered.
            if (filter.Status != FilterBugStatus.None)
            {
                Disjunction disjunction = Restrictions.Disjunction();
                if ((filter.Status & FilterBugStatus.ToDo) == FilterBugStatus.ToDo)
                    disjunction.Add<Bug>(f => f.Status == BugStatus.ToDo);
                if ((filter.Status & FilterBugStatus.Done) == FilterBugStatus.Done)
                    disjunction.Add<Bug>(f => f.Status == BugStatus.Done);
                if ((filter.Status & FilterBugStatus.InProgress) == FilterBugStatus.InProgress)
                    disjunction.Add<Bug>(f => f.Status == BugStatus.InProgress);
                if ((filter.Status & FilterBugStatus.ReadyForTest) == FilterBugStatus.ReadyForTest)
                    disjunction.Add<Bug>(f => f.Status == BugStatus.ReadyForTest);

                criteria.Add(disjunction);
            }

            // The clone is taken before paging and ordering, so the row count covers every
            // matching bug rather than just one page.
            var countCriteria = criteria.Clone() as ICriteria;
            countCriteria.SetProjection(Projections.RowCount());

            if (filter.PageSize != null)
            {
                // Page is zero-based: page 2 with size 20 skips 40 rows and returns up to 20.
                // Without a page size, all matches come back.
                criteria.SetFirstResult(filter.Page * filter.PageSize.Value);
                criteria.SetMaxResults(filter.PageSize.Value);
            }

            // Order.Asc and Order.Desc both take a property name, so the direction is picked once
            // and applied to every sort key. Sorting by status uses the name as a tiebreaker in
            // the same direction.
            Func<string, Order> order = Order.Asc;
            if (filter.SortDirection == SortDirection.Desc) order = Order.Desc;
            switch (filter.SortOrder)
            {
                case BugSortOrder.Status: criteria.AddOrder<Bug>(f => f.Status, order).AddOrder<Bug>(f => f.Name, order); break;
                default: criteria.AddOrder<Bug>(f => f.Name, order); break;
            }

            IList r = criteria.List();
            // The row-count projection yields a single value, read from the first element of the
            // list.
            IList total = countCriteria.List();

            return new Page<Bug>
                       {
                           Results = r.OfType<Bug>().ToArray(),
                           TotalCount = (int)total[0]
                       };
        }
    }
}
