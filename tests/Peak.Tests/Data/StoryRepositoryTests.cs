/*
 * Checks StoryRepository.GetPage filters, sorts and paging against one saved project of five
 * stories. The Backlog fixture builds and saves that project once for the class. Each query goes
 * through Page, which starts from a filter on that project with no paging and name order, lets the
 * test change it, and closes the session after.
 */
using System;
using System.Linq;
using Peak.Core;
using Peak.Data;
using SharpArch.Data.NHibernate;
using Xunit;

namespace Peak.Tests.Data
{
    /// <summary>
    /// StoryRepository.GetPage against PostgreSQL, over one project of five stories.
    /// </summary>
    public class StoryRepositoryTests : IClassFixture<StoryRepositoryTests.Backlog>
    {
        public class Backlog
        {
            public readonly int ProjectId;
            public readonly int GammaId;

            public Backlog()
            {
                var project = new Project { Name = "Stories " + Guid.NewGuid(), Created = DateTime.Now, CreatedBy = "test" };
                var sprint = new Sprint { Name = "Sprint A", Created = DateTime.Now, Start = DateTime.Today, End = DateTime.Today.AddDays(14) };
                // Arguments are name, description, category, priority and points; Beta is the only
                // story with a description, Epsilon the only one without a category.
                var alpha = NewStory(project, "Alpha login", "", "UI", 3, 3);
                var beta = NewStory(project, "Beta export", "export reports", "Data", 1, 5);
                var gamma = NewStory(project, "Gamma audit", "", "Security", 2, 8);
                var delta = NewStory(project, "Delta report", "", "Data", 1, 1);
                NewStory(project, "Epsilon", "", null, 4, 2);
                // Statuses end as Alpha and Epsilon to do, Beta in progress, Gamma to verify and
                // Delta done; only Gamma and Delta join the sprint.
                beta.Status = StoryStatus.InProgress;
                gamma.Status = StoryStatus.Verify;
                delta.Status = StoryStatus.Done;
                project.AddSprint(sprint);
                sprint.AddStory(gamma);
                sprint.AddStory(delta);
                Database.Save(project);
                ProjectId = project.Id;
                GammaId = gamma.Id;
            }

            private static Story NewStory(Project project, string name, string description, string category, int priority, int points)
            {
                var story = new Story { Name = name, Description = description, Category = category, Priority = priority,
                    StoryPoints = points, Created = DateTime.Now, CreatedBy = "test" };
                project.AddStory(story);
                return story;
            }
        }

        private readonly Backlog _backlog;

        public StoryRepositoryTests(Backlog backlog)
        {
            _backlog = backlog;
        }

        private Page<Story> Page(Action<StoryFilter> set)
        {
            // PageSize null returns every match on one page.
            var filter = new StoryFilter { ProjectId = _backlog.ProjectId, PageSize = null, SortOrder = StorySortOrder.Name };
            set(filter);
            var page = new StoryRepository().GetPage(filter);
            // Closing here means each query runs in a new session.
            NHibernateSession.CloseCurrent();
            return page;
        }

        private string[] Names(Action<StoryFilter> set)
        {
            return Page(set).Results.Select(f => f.Name).ToArray();
        }

        [Fact]
        public void EachStatusFlagKeepsItsStoriesAndNoFlagKeepsAll()
        {
            Assert.Equal(new[] { "Alpha login", "Epsilon" }, Names(f => f.Status = FilterStoryStatus.ToDo));
            Assert.Equal(new[] { "Beta export" }, Names(f => f.Status = FilterStoryStatus.InProgress));
            Assert.Equal(new[] { "Gamma audit" }, Names(f => f.Status = FilterStoryStatus.Verify));
            Assert.Equal(new[] { "Delta report" }, Names(f => f.Status = FilterStoryStatus.Done));
            // Flags combine, so a story matches if its status is any of them.
            Assert.Equal(new[] { "Beta export", "Delta report" }, Names(f => f.Status = FilterStoryStatus.InProgress | FilterStoryStatus.Done));
            Assert.Equal(5, Names(f => f.Status = FilterStoryStatus.None).Length);
        }

        [Fact]
        public void QuickFilterNeedsEveryWordInOneFieldOrTheId()
        {
            Assert.Equal(new[] { "Beta export" }, Names(f => f.QuickFilter = "export"));
            // Matching ignores case and word order.
            Assert.Equal(new[] { "Alpha login" }, Names(f => f.QuickFilter = "LOGIN alpha"));
            // "data" matches the category of Beta and Delta.
            Assert.Equal(new[] { "Beta export", "Delta report" }, Names(f => f.QuickFilter = "data"));
            // No story holds both words, so nothing matches.
            Assert.Empty(Names(f => f.QuickFilter = "alpha export"));
            // A number matches the story's Id.
            Assert.Equal(new[] { "Gamma audit" }, Names(f => f.QuickFilter = _backlog.GammaId.ToString()));
        }

        [Fact]
        public void AssignedToSprintKeepsStoriesInASprintOrInNone()
        {
            Assert.Equal(new[] { "Delta report", "Gamma audit" }, Names(f => f.AssignedToSprint = true));
            Assert.Equal(new[] { "Alpha login", "Beta export", "Epsilon" }, Names(f => f.AssignedToSprint = false));
        }

        [Fact]
        public void EachSortKeyOrdersTheStories()
        {
            // Expects Ids in the order the stories were added and saved.
            Assert.Equal(new[] { "Alpha login", "Beta export", "Gamma audit", "Delta report", "Epsilon" }, Names(f => f.SortOrder = StorySortOrder.Id));
            // Changing only the direction reverses the default name order.
            Assert.Equal(new[] { "Gamma audit", "Epsilon", "Delta report", "Beta export", "Alpha login" },
                Names(f => f.SortDirection = SortDirection.Desc));
            // Priorities are Beta 1, Delta 1, Gamma 2, Alpha 3, Epsilon 4.
            Assert.Equal(new[] { "Beta export", "Delta report", "Gamma audit", "Alpha login", "Epsilon" }, Names(f => f.SortOrder = StorySortOrder.Priority));
            // Status order is to do, in progress, verify, done.
            Assert.Equal(new[] { "Alpha login", "Epsilon", "Beta export", "Gamma audit", "Delta report" }, Names(f => f.SortOrder = StorySortOrder.Status));
            // Data comes before Security before UI, with Epsilon's missing category last.
            Assert.Equal(new[] { "Beta export", "Delta report", "Gamma audit", "Alpha login", "Epsilon" }, Names(f => f.SortOrder = StorySortOrder.Category));
            // Points descending: 8, 5, 3, 2, 1.
            Assert.Equal(new[] { "Gamma audit", "Beta export", "Alpha login", "Epsilon", "Delta report" },
                Names(f => { f.SortOrder = StorySortOrder.StoryPoints; f.SortDirection = SortDirection.Desc; }));
            // Only the two stories in a sprint come back, and since they share Sprint A their
            // order is not fixed, so the names are sorted before comparing.
            Assert.Equal(new[] { "Delta report", "Gamma audit" }, Names(f => f.SortOrder = StorySortOrder.Sprint).OrderBy(n => n));
        }

        [Fact]
        public void PagingReturnsOnePageAndTheTotal()
        {
            // Page is counted from 0, so page 1 of size 2 is the third and fourth names in name
            // order.
            var page = Page(f => { f.PageSize = 2; f.Page = 1; });

            Assert.Equal(new[] { "Delta report", "Epsilon" }, page.Results.Select(f => f.Name));
            // TotalCount counts every match, not just the page.
            Assert.Equal(5, page.TotalCount);
        }
    }
}
