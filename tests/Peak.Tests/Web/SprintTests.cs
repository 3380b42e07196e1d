/*
 * Walks a sprint through its life on the running site, each test in a new project from
 * StoryTests.InNewProject. NewSprint adds three stories of 3, 8 and 5 points and a sprint that
 * starts today; SetStatus reopens the edit form and posts it with a chosen status, name and
 * velocity. The tests then read values back through SiteClient.Field.
 */
using System;
using Peak.Resources;
using Xunit;

namespace Peak.Tests.Web
{
    /// <summary>
    /// Planning, running and finishing a sprint of two stories in a new project.
    /// </summary>
    public class SprintTests
    {
        private static readonly string Start = DateTime.Today.ToString("yyyy-MM-dd");
        /// <summary>
        /// Thirteen days after today gives a span of fourteen days counting the start day; the
        /// sprint list later shows 10 in its days field.
        /// </summary>
        private static readonly string End = DateTime.Today.AddDays(13).ToString("yyyy-MM-dd");

        private static int NewSprint(SiteClient site, out int login, out int audit)
        {
            login = StoryTests.NewStory(site, "Login page", 3);
            audit = StoryTests.NewStory(site, "Audit log", 8);
            StoryTests.NewStory(site, "Report export", 5);
            site.Get("/Sprints/Index").Get("/Sprint/New");
            site.Post("/Sprint/New", "Id", "0", "Name", "Sprint 1", "Description", "First", "Start", Start, "End", End);
            // Only the ids of Login page and Audit log are returned; Report export stays in the
            // backlog.
            return site.FirstId("sprintId", ">Sprint 1<");
        }

        private static void SetStatus(SiteClient site, int sprint, string status, string name = "Sprint 1", string velocity = "0")
        {
            site.Get("/Sprint/Edit?sprintId=" + sprint);
            site.Post("/Sprint/Edit", "Id", sprint.ToString(), "Name", name, "Description", "First", "Start", Start, "End", End, "Status", status, "EstimatedVelocity", velocity);
        }

        [Fact]
        public void NewSprintIsListedAndASecondIsRefused()
        {
            var site = StoryTests.InNewProject();
            int login, audit;
            var sprint = NewSprint(site, out login, out audit);

            Assert.Equal("/Sprints/Index", site.Path);
            Assert.Equal("Planning", site.Field("status"));
            Assert.Equal("10", site.Field("days"));
            site.Get("/Sprint/New");
            // While Sprint 1 is still ongoing, asking for a new sprint shows the
            // one-ongoing-sprint error.
            Assert.Contains(ValidationErrors.OnlyOneOngoingSprint, site.Html);
            site.Get("/Sprint/Current");
            Assert.Equal("/Sprint/Index", site.Path);
            Assert.Contains("<h2>Sprint 1</h2>", site.Html);

            SetStatus(site, sprint, "Planning", velocity: "20");
            Assert.Equal("20", site.Field("velocity"));
            // An empty name is refused, and the sprint keeps its old name.
            SetStatus(site, sprint, "Planning", "", "20");
            Assert.Contains("'Name' must not be empty.", site.Html);
            site.Get("/Sprint/Index");
            Assert.Contains("<h2>Sprint 1</h2>", site.Html);
        }

        [Fact]
        public void StoriesAreSelectedIntoTheSprintAndRemoved()
        {
            var site = StoryTests.InNewProject();
            int login, audit;
            var sprint = NewSprint(site, out login, out audit);
            site.Get("/Sprints/SelectSprint?sprintId=" + sprint);

            site.Post("/Sprint/SelectStories", "ids", login.ToString(), "ids", audit.ToString());
            // The velocity shown is the sum of the selected stories' points: 3 + 8 = 11, dropping
            // to 3 once Audit log is removed. Posting either form with no ids leaves it at 11.
            Assert.Equal("11", site.Field("velocity"));
            site.Post("/Sprint/SelectStories");
            site.Post("/Sprint/RemoveStories");
            Assert.Equal("11", site.Field("velocity"));
            site.Post("/Sprint/RemoveStories", "ids", audit.ToString());
            Assert.Equal("3", site.Field("velocity"));

            // The selection list offers only stories not in the sprint, so Audit log is offered
            // again and Login page is not.
            site.Get("/Sprint/SelectStories");
            Assert.Contains(">Audit log<", site.Html);
            Assert.DoesNotContain(">Login page<", site.Html);
            site.Post("/Sprint/SelectStories", "ids", audit.ToString());
            Assert.Equal("11", site.Field("velocity"));
        }

        [Fact]
        public void SprintStartsOnceEstimatedAndFinishesOnceItsStoriesAreDone()
        {
            var site = StoryTests.InNewProject();
            int login, audit;
            var sprint = NewSprint(site, out login, out audit);
            site.Get("/Sprints/SelectSprint?sprintId=" + sprint);
            site.Post("/Sprint/SelectStories", "ids", login.ToString(), "ids", audit.ToString());
            site.Get("/Story/Select?storyId=" + login).Get("/Task/New");
            // Login page gets one task of four hours and one of zero hours; the zero-hour task
            // makes the sprint refuse to start as not estimated until that task is removed.
            site.Post("/Task/New", "Id", "0", "Name", "Form", "RemainingEffort", "4:00", "Status", "ToDo");
            site.Get("/Task/New").Post("/Task/New", "Id", "0", "Name", "Unknown", "RemainingEffort", "0:00", "Status", "ToDo");

            SetStatus(site, sprint, "InProgress");
            Assert.Contains(ValidationErrors.OneOrMoreStoryIsNotEstimated, site.Html);
            site.Get("/Story/Index").Get("/Task/Remove?taskId=" + site.FirstId("taskId", ">Unknown<"));
            SetStatus(site, sprint, "InProgress");
            site.Get("/Sprint/Index");
            Assert.Equal("In progress", site.Field("status"));

            site.Get("/Sprint/Burndown");
            // The burndown's first point, day 0 at 4.0 hours, is expected only on a weekday;
            // either way the first label is today's day of the month.
            var working = DateTime.Today.DayOfWeek != DayOfWeek.Saturday && DateTime.Today.DayOfWeek != DayOfWeek.Sunday;
            Assert.Equal(working, site.Html.Contains("\"values\":[{\"x\":0,\"y\":4.0}"));
            Assert.Contains("\"labels\":[\"" + DateTime.Today.Day + "\"", site.Html);

            SetStatus(site, sprint, "Finished");
            // The sprint cannot finish while its work is open, so the remaining task is set to
            // Done with no effort left and both stories are edited to Done first.
            Assert.Contains(ValidationErrors.NotFinishedStories, site.Html);
            site.Get("/Story/Index").Get("/Task/Edit?taskId=" + site.FirstId("taskId", ">Form<"));
            site.Post("/Task/Edit", "Id", site.FirstId("taskId").ToString(), "Name", "Form", "RemainingEffort", "0:00", "Status", "Done");
            foreach (var story in new[] { login, audit })
            {
                site.Get("/Story/Edit?storyId=" + story);
                site.Post("/Story/Edit", "Id", story.ToString(), "Name", "Story", "StoryPoints", "1", "Priority", "1", "Status", "Done");
            }
            SetStatus(site, sprint, "Finished");
            site.Get("/Sprint/Index");
            Assert.Equal("Finished", site.Field("status"));

            // Once the sprint is finished there is no current sprint, and removing it empties the
            // sprint list.
            site.Get("/Sprint/Current");
            Assert.Contains(Messages.NoCurrentSprint, site.Html);
            site.Get("/Sprints/Remove?sprintId=" + sprint);
            Assert.Equal("/Sprints/Index", site.Path);
            Assert.DoesNotContain("class=\"sprint\"", site.Html);
        }
    }
}
