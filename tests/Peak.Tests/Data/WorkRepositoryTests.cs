/*
 * Runs TaskRepository and BugRepository queries against a database seeded once per test class by
 * the Work fixture, and checks the names that come back. Each query helper starts from a filter
 * scoped to the fixture's project and sorted by name, and lets the test change that filter. It
 * then runs GetPage and closes the current NHibernate session, so each query gets a session of its
 * own. The tests only read the seeded rows, so they can share one fixture in any order.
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
    /// TaskRepository and BugRepository against PostgreSQL, over one project with two stories, one
    /// of them in a sprint.
    /// </summary>
    public class WorkRepositoryTests : IClassFixture<WorkRepositoryTests.Work>
    {
        /// <summary>
        /// Seed data that xUnit builds once for the class and shares with all its tests. The
        /// in-sprint story holds three tasks and two bugs, and the backlog story holds one task and
        /// two bugs, so each task or bug query has four candidates.
        /// </summary>
        public class Work
        {
            /// <summary>
            /// Database ids read back after the save, which the tests use to filter by sprint or
            /// story and as quick-filter text.
            /// </summary>
            public readonly int ProjectId, SprintId, StoryInSprintId, StoryInBacklogId, DesignId, TypoId;
            /// <summary>
            /// Eight hex characters of a new Guid make the user name differ on each run, so seeding
            /// the same database again does not clash on the name.
            /// </summary>
            public readonly string UserName = "worker" + Guid.NewGuid().ToString("N").Substring(0, 8);

            public Work()
            {
                var user = new User { UserName = UserName };
                user.SetPassword("secret");
                var project = new Project { Name = "Work", Created = DateTime.Now, CreatedBy = "test" };
                var inSprint = new Story { Name = "In sprint", Created = DateTime.Now, CreatedBy = "test" };
                var inBacklog = new Story { Name = "In backlog", Created = DateTime.Now, CreatedBy = "test" };
                project.AddStory(inSprint);
                project.AddStory(inBacklog);
                var design = Add(inSprint, new Task { Name = "Design form", Category = "UI", AssignedTo = user });
                Add(inSprint, new Task { Name = "Write validation", Description = "check input", Category = "UI", Status = TaskStatus.InProgress });
                Add(inSprint, new Task { Name = "Deploy", Category = "Ops", Status = TaskStatus.Done });
                Add(inBacklog, new Task { Name = "Docs" });
                Add(inSprint, new Bug { Name = "Crash on submit", Description = "form", AssignedTo = user });
                Add(inSprint, new Bug { Name = "Slow page", Status = BugStatus.Done });
                var typo = Add(inBacklog, new Bug { Name = "Typo", Status = BugStatus.ReadyForTest });
                Add(inBacklog, new Bug { Name = "Login loop", Status = BugStatus.InProgress });
                // The sprint takes only the in-sprint story, so sprint filters see three tasks and
                // two bugs and leave out the backlog ones.
                var sprint = new Sprint { Name = "Sprint", Created = DateTime.Now, Start = DateTime.Today, End = DateTime.Today.AddDays(14) };
                project.AddSprint(sprint);
                sprint.AddStory(inSprint);
                // The ids below are read only after this save.
                Database.Save(user, project);
                ProjectId = project.Id;
                SprintId = sprint.Id;
                StoryInSprintId = inSprint.Id;
                StoryInBacklogId = inBacklog.Id;
                DesignId = design.Id;
                TypoId = typo.Id;
            }

            private static Task Add(Story story, Task task)
            {
                task.EstimatedEffort = TimeSpan.FromHours(1);
                story.AddTask(task);
                return task;
            }

            private static Bug Add(Story story, Bug bug)
            {
                bug.EstimatedEffort = TimeSpan.FromHours(1);
                story.AddBug(bug);
                return bug;
            }
        }

        private readonly Work _work;

        public WorkRepositoryTests(Work work)
        {
            _work = work;
        }

        /// <summary>
        /// The project filter keeps other rows in the same database out of every result; set runs
        /// after the defaults, so a test may override any field, the sort included.
        /// </summary>
        private Page<Task> Tasks(Action<TaskFilter> set)
        {
            var filter = new TaskFilter { ProjectId = _work.ProjectId, SortOrder = TaskSortOrder.Name };
            set(filter);
            var page = new TaskRepository().GetPage(filter);
            NHibernateSession.CloseCurrent();
            return page;
        }

        private string[] TaskNames(Action<TaskFilter> set)
        {
            return Tasks(set).Results.Select(f => f.Name).ToArray();
        }

        private Page<Bug> Bugs(Action<BugFilter> set)
        {
            var filter = new BugFilter { ProjectId = _work.ProjectId, SortOrder = BugSortOrder.Name };
            set(filter);
            var page = new BugRepository().GetPage(filter);
            NHibernateSession.CloseCurrent();
            return page;
        }

        private string[] BugNames(Action<BugFilter> set)
        {
            return Bugs(set).Results.Select(f => f.Name).ToArray();
        }

        [Fact]
        public void TasksFilterByAssigneeSprintStoryAndEachStatus()
        {
            // With no extra filter, all four tasks come back by name: Deploy, Design form, Docs,
            // Write validation. The assignee is given upper-cased, so the match is expected to
            // ignore case.
            Assert.Equal(new[] { "Deploy", "Design form", "Docs", "Write validation" }, TaskNames(f => { }));
            Assert.Equal(new[] { "Design form" }, TaskNames(f => f.AssignedTo = _work.UserName.ToUpper()));
            Assert.Equal(new[] { "Deploy", "Design form", "Write validation" }, TaskNames(f => f.SprintId = _work.SprintId));
            Assert.Equal(new[] { "Docs" }, TaskNames(f => f.StoryId = _work.StoryInBacklogId));
            Assert.Equal(new[] { "Design form", "Docs" }, TaskNames(f => f.Status = FilterTaskStatus.ToDo));
            Assert.Equal(new[] { "Write validation" }, TaskNames(f => f.Status = FilterTaskStatus.InProgress));
            Assert.Equal(new[] { "Deploy" }, TaskNames(f => f.Status = FilterTaskStatus.Done));
            Assert.Equal(4, TaskNames(f => f.Status = FilterTaskStatus.All).Length);
        }

        [Fact]
        public void TasksQuickFilterSortAndPage()
        {
            // Both words, in the other order and case, occur in Design form's name; input matches
            // only Write validation's description; the id string matches the task by number.
            Assert.Equal(new[] { "Design form" }, TaskNames(f => f.QuickFilter = "form DESIGN"));
            Assert.Equal(new[] { "Write validation" }, TaskNames(f => f.QuickFilter = "input"));
            Assert.Equal(new[] { "Design form" }, TaskNames(f => f.QuickFilter = _work.DesignId.ToString()));
            Assert.Equal(new[] { "Write validation", "Docs", "Design form", "Deploy" }, TaskNames(f => f.SortDirection = SortDirection.Desc));
            Assert.Equal(new[] { "Design form", "Docs", "Write validation", "Deploy" }, TaskNames(f => f.SortOrder = TaskSortOrder.Status));

            // Page is zero-based: with three per page, page 1 holds only the fourth name, Write
            // validation, while TotalCount still counts all four matches.
            var page = Tasks(f => { f.PageSize = 3; f.Page = 1; });
            Assert.Equal(new[] { "Write validation" }, page.Results.Select(f => f.Name));
            Assert.Equal(4, page.TotalCount);
        }

        [Fact]
        public void CategoriesAreTheDistinctOnesOfTheStory()
        {
            // The in-sprint story's categories are UI, UI and Ops, so two distinct ones come back;
            // they are sorted before the assert because the repository's order is not checked. The
            // backlog story's only task has no category, which gives an empty result.
            var categories = new TaskRepository().GetCategories(_work.StoryInSprintId);
            var none = new TaskRepository().GetCategories(_work.StoryInBacklogId);
            NHibernateSession.CloseCurrent();

            Assert.Equal(new[] { "Ops", "UI" }, categories.OrderBy(f => f));
            Assert.Empty(none);
        }

        [Fact]
        public void BugsFilterByAssigneeSprintStoryAndEachStatus()
        {
            // Unlike the task test, the assignee is given in its original case.
            Assert.Equal(new[] { "Crash on submit" }, BugNames(f => f.AssignedTo = _work.UserName));
            Assert.Equal(new[] { "Crash on submit", "Slow page" }, BugNames(f => f.SprintId = _work.SprintId));
            Assert.Equal(new[] { "Login loop", "Typo" }, BugNames(f => f.StoryId = _work.StoryInBacklogId));
            Assert.Equal(new[] { "Crash on submit" }, BugNames(f => f.Status = FilterBugStatus.ToDo));
            Assert.Equal(new[] { "Login loop" }, BugNames(f => f.Status = FilterBugStatus.InProgress));
            Assert.Equal(new[] { "Typo" }, BugNames(f => f.Status = FilterBugStatus.ReadyForTest));
            Assert.Equal(new[] { "Slow page" }, BugNames(f => f.Status = FilterBugStatus.Done));
            // None applies no status filter, so all four bugs come back.
            Assert.Equal(4, BugNames(f => f.Status = FilterBugStatus.None).Length);
        }

        [Fact]
        public void BugsQuickFilterSortAndPage()
        {
            // crash submit matches words of the name, and form matches only the description of the
            // same bug.
            Assert.Equal(new[] { "Crash on submit" }, BugNames(f => f.QuickFilter = "crash submit"));
            Assert.Equal(new[] { "Crash on submit" }, BugNames(f => f.QuickFilter = "form"));
            Assert.Equal(new[] { "Typo" }, BugNames(f => f.QuickFilter = _work.TypoId.ToString()));
            Assert.Equal(new[] { "Crash on submit", "Login loop", "Typo", "Slow page" }, BugNames(f => f.SortOrder = BugSortOrder.Status));
            Assert.Equal(new[] { "Typo", "Slow page", "Login loop", "Crash on submit" }, BugNames(f => f.SortDirection = SortDirection.Desc));

            // Of the four bugs by name (Crash on submit, Login loop, Slow page, Typo), zero-based
            // page 1 of size three holds only Typo.
            var page = Bugs(f => { f.PageSize = 3; f.Page = 1; });
            Assert.Equal(new[] { "Typo" }, page.Results.Select(f => f.Name));
            Assert.Equal(4, page.TotalCount);
        }
    }
}
