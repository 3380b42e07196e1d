/*
 * Drives the web app end to end through SiteClient to check how tasks and bugs under a story
 * change its status and remaining effort, and how the dashboard lists and filters work. Each test
 * builds its own project and story through InNewStory, so no test depends on data from another.
 * The private helpers always open the form page with a GET before posting it, and then read back
 * ids or fields from the page the post lands on. Expected hour totals are the sums of the effort
 * strings posted, with done items counting as zero.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Peak.Tests.Web
{
    /// <summary>
    /// Tasks and bugs under the story "Login page" of a new project, and the dashboard.
    /// </summary>
    public class TaskAndBugTests
    {
        /// <summary>
        /// Selecting the new story first makes it the current story, which the task and bug pages
        /// below work under without passing a story id.
        /// </summary>
        private static SiteClient InNewStory()
        {
            var site = StoryTests.InNewProject();
            site.Get("/Story/Select?storyId=" + StoryTests.NewStory(site, "Login page", 3));
            return site;
        }

        private static int NewTask(SiteClient site, string name, string hours, string category = "")
        {
            site.Get("/Story/Index").Get("/Task/New");
            site.Post("/Task/New", "Id", "0", "Name", name, "Category", category, "RemainingEffort", hours, "Status", "ToDo", "AssignedTo", "");
            // The name is wrapped in '>' and '<' so only an exact element text matches, not a
            // longer name that merely contains it.
            return site.FirstId("taskId", ">" + name + "<");
        }

        /// <summary>
        /// Category is not posted here, so edits only touch name, effort, status and assignee.
        /// </summary>
        private static void EditTask(SiteClient site, int id, string name, string hours, string status)
        {
            site.Get("/Task/Edit?taskId=" + id);
            site.Post("/Task/Edit", "Id", id.ToString(), "Name", name, "RemainingEffort", hours, "Status", status, "AssignedTo", "");
        }

        private static int NewBug(SiteClient site, string name, string hours)
        {
            site.Get("/Story/Index").Get("/Bug/New");
            site.Post("/Bug/New", "Id", "0", "Name", name, "RemainingEffort", hours, "Status", "ToDo", "AssignedTo", "");
            return site.FirstId("bugId", ">" + name + "<");
        }

        [Fact]
        public void TasksAddTheirEffortToTheStoryAndTheProject()
        {
            var site = InNewStory();
            NewTask(site, "Form", "4:00", "UI");
            NewTask(site, "Validation", "2:00");

            Assert.Equal("/Story/Index", site.Path);
            // Remaining effort is the sum of the tasks: 4:00 plus 2:00 gives "6h", and the project
            // page shows the same total.
            Assert.Equal("6h", site.Field("remaining"));
            site.Get("/Projects/Index");
            Assert.Equal("6h", site.Field("remaining"));

            // AssignedTo is left out of this post; the test expects the empty name to be rejected
            // with a validation message on the returned page.
            site.Get("/Task/New").Post("/Task/New", "Id", "0", "Name", "", "RemainingEffort", "1:00", "Status", "ToDo");
            Assert.Contains("'Name' must not be empty.", site.Html);
        }

        [Fact]
        public void TaskStatusesMoveTheStory()
        {
            var site = InNewStory();
            var form = NewTask(site, "Form", "4:00", "UI");
            var validation = NewTask(site, "Validation", "2:00");

            // With Form at 3:00 and Validation still at 2:00, the story total becomes 5h and one
            // in-progress task moves the story to "In progress".
            EditTask(site, form, "Form", "3:00", "InProgress");
            site.Get("/Story/Index");
            Assert.Equal("In progress", site.Field("status"));
            Assert.Equal("5h", site.Field("remaining"));

            EditTask(site, form, "Form", "3:00", "Done");
            EditTask(site, validation, "Validation", "2:00", "Done");
            site.Get("/Story/Index");
            // Once every task is Done the story moves to "Verify" and the total drops to 0h, even
            // though both tasks still hold 3:00 and 2:00.
            Assert.Equal("Verify", site.Field("status"));
            Assert.Equal("0h", site.Field("remaining"));
        }

        [Fact]
        public void TasksAreRemovedAndTickedOnesAssignedToMe()
        {
            var site = InNewStory();
            var form = NewTask(site, "Form", "4:00");
            var validation = NewTask(site, "Validation", "2:00");
            var extra = NewTask(site, "Extra", "1:00");

            site.Get("/Task/Remove?taskId=" + extra);
            Assert.Equal("/Story/Index", site.Path);
            Assert.DoesNotContain(">Extra<", site.Html);
            // 4:00 + 2:00 + 1:00 made 7h, so removing Extra must leave 6h.
            Assert.Equal("6h", site.Field("remaining"));

            // Repeating the "ids" key posts both ids in one request, and the page should then show
            // "Me" in exactly two cells.
            site.Post("/Task/AssignToMeMany", "ids", form.ToString(), "ids", validation.ToString());
            Assert.Equal("/Story/Index", site.Path);
            Assert.Equal(2, Regex.Matches(site.Html, "<td>Me</td>").Count);
        }

        [Fact]
        public void TaskAssignedToATeamMemberShowsTheirNameAsText()
        {
            // The random suffix keeps the user name unique across runs, and Substring(4) drops
            // "Q&A " so the email address uses only the suffix.
            var name = "Q&A " + System.Guid.NewGuid().ToString("N").Substring(0, 6);
            new SiteClient().Post("/Account/CreateAccount", "UserName", name, "Email", name.Substring(4) + "@example.org",
                "Password", "secret", "ReEnteredPassword", "secret");
            var site = InNewStory();
            site.Get("/Team/Add");
            site.Post("/Team/Add", "userIds", ProjectTests.UserId(site, name));

            site.Get("/Story/Index").Get("/Task/New");
            site.Post("/Task/New", "Id", "0", "Name", "Form", "RemainingEffort", "1:00", "Status", "ToDo", "AssignedTo", name);

            // Encoding the name turns '&' into an entity, so matching against Source checks that
            // the name is written as escaped text.
            Assert.Contains("<td>" + System.Net.WebUtility.HtmlEncode(name) + "</td>", site.Source);
        }

        [Fact]
        public void BugReopensTheStoryAndIsEditedAssignedAndRemoved()
        {
            var site = InNewStory();
            var form = NewTask(site, "Form", "4:00");
            EditTask(site, form, "Form", "4:00", "Done");
            site.Get("/Story/Index");
            Assert.Equal("Verify", site.Field("status"));

            var bug = NewBug(site, "Crash on submit", "1:00");
            // A new open bug reopens a story in Verify, and since the done task counts zero the
            // total is just the bug's 1h.
            Assert.Equal("In progress", site.Field("status"));
            Assert.Equal("1h", site.Field("remaining"));

            site.Get("/Bug/Edit?bugId=" + bug);
            site.Post("/Bug/Edit", "Id", bug.ToString(), "Name", "Crash on save", "RemainingEffort", "2:00", "Status", "InProgress", "AssignedTo", "");
            site.Get("/Bug/Index?bugId=" + bug);
            Assert.Contains("Crash on save", site.Html);
            Assert.Equal("2h", site.Field("remaining"));

            site.Get("/Bug/AssignToMe?bugId=" + bug);
            Assert.NotEqual("", site.Field("assigned"));

            site.Get("/Bug/Remove?bugId=" + bug);
            Assert.Equal("/Story/Index", site.Path);
            Assert.DoesNotContain("Crash on save", site.Html);
            // Removing the only open item sends the story back to "Verify".
            Assert.Equal("Verify", site.Field("status"));
        }

        [Fact]
        public void DashboardListsMyOpenWorkAndNarrows()
        {
            var site = InNewStory();
            var form = NewTask(site, "Form", "4:00");
            NewTask(site, "Validation", "2:00");
            var bug = NewBug(site, "Crash on submit", "1:00");
            EditTask(site, form, "Form", "4:00", "InProgress");
            site.Get("/Task/AssignToMe?taskId=" + form).Get("/Bug/AssignToMe?bugId=" + bug);

            site.Get("/Dashboard/Index");
            // Only Form and the bug were assigned to me, so the default view lists two items and
            // leaves out the unassigned Validation.
            Assert.Equal(2, Regex.Matches(site.Html, "class=\"item\"").Count);
            Assert.Contains("Backlog\\Login page", site.Html);

            site.Get("/Dashboard/Index?Filter.StatusToDo=false&Filter.StatusInProgress=true&Filter.StatusReadyForTest=false&Filter.StatusDone=false");
            Assert.Single(Regex.Matches(site.Html, "class=\"item\""));
            Assert.Contains(">Form<", site.Html);

            site.Get("/Dashboard/Index?Filter.StatusToDo=true&Filter.QuickFilter=Crash");
            Assert.Single(Regex.Matches(site.Html, "class=\"item\""));
            Assert.Contains(">Crash on submit<", site.Html);

            site.Get("/Dashboard/Index?Filter.StatusToDo=false&Filter.StatusInProgress=false&Filter.QuickFilter=&Filter.AssignedTo=");
            // Three items means Form, Validation and the bug all show once AssignedTo is blank,
            // including the unassigned Validation.
            Assert.Equal(3, Regex.Matches(site.Html, "class=\"item\"").Count);
        }
    }
}
