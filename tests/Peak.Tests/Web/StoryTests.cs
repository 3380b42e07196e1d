/*
 * Exercises the product backlog on the running site, each test in a project of its own made by
 * InNewProject, which the sprint tests reuse. NewStory posts the story form and returns the id
 * from the first storyId link after the story's name. The tests then count story rows and read
 * points cells from the listed HTML.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Peak.Resources;
using Xunit;

namespace Peak.Tests.Web
{
    /// <summary>
    /// The product backlog, stories and the search, each test in a project of its own.
    /// </summary>
    public class StoryTests
    {
        /// <summary>A new account with a new project, selected.</summary>
        public static SiteClient InNewProject()
        {
            string userName;
            var site = SiteClient.NewAccount(out userName);
            // No Default field is posted, so the new project is selected explicitly through the id
            // in its link.
            site.Get("/Projects/New").Post("/Projects/New", "Id", "0", "Name", "Apollo", "Start", "2026-12-14", "End", "2027-03-01");
            site.Get("/Projects/SelectProject?projectId=" + site.FirstId("projectId", ">Apollo<"));
            return site;
        }

        public static int NewStory(SiteClient site, string name, int points, string description = "")
        {
            site.Get("/ProjectBacklog/Index").Get("/Story/New");
            site.Post("/Story/New", "Id", "0", "Name", name, "Description", description, "StoryPoints", points.ToString(), "Priority", "1");
            // The post is expected to land back on the backlog, where the new story's link is
            // found by its name.
            return site.FirstId("storyId", ">" + name + "<");
        }

        private static string[] Points(SiteClient site)
        {
            // Collects the digits of every points cell in page order, on either the backlog or the
            // project list.
            return Regex.Matches(site.Html, "class=\"points\">([0-9]+)<").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static int Stories(SiteClient site)
        {
            return Regex.Matches(site.Html, "class=\"story\"").Count;
        }

        private static void EditStory(SiteClient site, int id, string name, int points, string status)
        {
            site.Get("/Story/Edit?storyId=" + id);
            site.Post("/Story/Edit", "Id", id.ToString(), "Name", name, "StoryPoints", points.ToString(), "Priority", "1", "Status", status);
        }

        [Fact]
        public void StoriesAreMadeAndListedByPointsDescending()
        {
            var site = InNewProject();
            NewStory(site, "Login page", 3);
            NewStory(site, "Report export", 5, "Lets users export reports");
            NewStory(site, "Audit log", 8);
            Assert.Equal("/ProjectBacklog/Index", site.Path);

            site.Get("/Story/New").Post("/Story/New", "Id", "0", "Name", "", "StoryPoints", "1", "Priority", "1");
            Assert.Contains("'Name' must not be empty.", site.Html);

            site.Get("/ProjectBacklog/Index?Page=0&SortOrder=StoryPoints&SortDirection=Desc");
            // Sorted by points descending, the three stories read 8, 5, 3; the story without a
            // name was refused and does not appear.
            Assert.Equal(new[] { "8", "5", "3" }, Points(site));
        }

        [Fact]
        public void PagesHoldThePageSize()
        {
            var site = InNewProject();
            for (int i = 1; i <= 12; i++)
            {
                NewStory(site, "Story " + i, i);
            }

            // Page is zero-based: ten per page over twelve stories leaves two on page 1, the last
            // being Story 12 in id order. The second request names only the page, so the test
            // expects the size and order chosen here to be kept.
            site.Get("/ProjectBacklog/Index?Page=0&PageSize=10&SortOrder=Id&SortDirection=Asc");
            Assert.Equal(10, Stories(site));
            site.Get("/ProjectBacklog/Index?page=1");
            Assert.Equal(2, Stories(site));
            Assert.Contains(">Story 12<", site.Html);
        }

        [Fact]
        public void StatusBoxesKeepTheTickedStatusesAndDoneGoesBack()
        {
            var site = InNewProject();
            var id = NewStory(site, "Login page", 3);
            NewStory(site, "Audit log", 8);

            EditStory(site, id, "Login page", 3, "Done");
            // With only the Done box ticked, just the one Done story is listed.
            site.Get("/ProjectBacklog/Index?Page=0&StatusToDo=false&StatusInProgress=false&StatusVerify=false&StatusDone=true");
            Assert.Equal(1, Stories(site));
            Assert.Contains(">Login page<", site.Html);

            EditStory(site, id, "Login page", 3, "ToDo");
            site.Get("/ProjectBacklog/Index");
            Assert.Equal(0, Stories(site));
            site.Get("/ProjectBacklog/Index?Page=0&StatusToDo=true&StatusDone=false");
            Assert.Equal(2, Stories(site));
        }

        [Fact]
        public void EditedPointsMoveTheProjectsPoints()
        {
            var site = InNewProject();
            var id = NewStory(site, "Login page", 3);
            NewStory(site, "Audit log", 8);

            EditStory(site, id, "Login page", 5, "ToDo");
            site.Get("/Projects/Index");

            // The project's points total follows the edit: 5 + 8 = 13.
            Assert.Equal(new[] { "13" }, Points(site));
        }

        [Fact]
        public void RemovedStoryLeavesTheBacklog()
        {
            var site = InNewProject();
            var id = NewStory(site, "Login page", 3);
            NewStory(site, "Audit log", 8);

            site.Get("/Story/Remove?storyId=" + id);

            Assert.Equal("/ProjectBacklog/Index", site.Path);
            Assert.DoesNotContain(">Login page<", site.Html);
            site.Get("/Projects/Index");
            // After the removal, the project total is the remaining 8 points.
            Assert.Equal(new[] { "8" }, Points(site));
        }

        [Fact]
        public void SearchFindsAStoryByWordAndByNumber()
        {
            var site = InNewProject();
            NewStory(site, "Login page", 3);
            var id = NewStory(site, "Report", 5, "Lets users export reports");

            // The word export occurs only in Report's description, giving one result labelled as
            // backlog; searching by the id number finds the same story.
            site.Get("/Search/Results?quickFilter=export");
            Assert.Single(Regex.Matches(site.Html, "class=\"result\""));
            Assert.Contains("storyId=" + id + "\">Report<", site.Html);
            Assert.Contains(Labels.Backlog, site.Html);

            site.Get("/Search/Results?quickFilter=" + id);
            Assert.Contains("storyId=" + id + "\">Report<", site.Html);
        }
    }
}
