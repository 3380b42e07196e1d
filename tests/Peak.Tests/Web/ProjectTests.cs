/*
 * Checks the project pages on the running site, each test signing up fresh accounts with
 * SiteClient.NewAccount so that its projects and team start empty. The helpers create a project
 * through the New form and pull ids and rows out of the returned HTML with regular expressions.
 * The tests then assert on the landing path and on markup such as project and member rows.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Peak.Tests.Web
{
    /// <summary>
    /// Projects, the default project, the team and the user page, each test with accounts of its own.
    /// </summary>
    public class ProjectTests
    {
        /// <summary>
        /// Visits the list and the form before posting, then reads the new project's id from the
        /// first projectId link after its name on the resulting page.
        /// </summary>
        private static int NewProject(SiteClient site, string name, bool isDefault = false)
        {
            site.Get("/Projects/Index").Get("/Projects/New");
            site.Post("/Projects/New", "Id", "0", "Name", name, "Vision", "To the moon", "DefinitionOfDone", "Tested",
                "Start", "2026-12-14", "End", "2027-03-01", "Default", isDefault ? "true" : "false");
            return site.FirstId("projectId", ">" + name + "<");
        }

        /// <summary>The id of the user that the page's Team/Add list names.</summary>
        public static string UserId(SiteClient site, string userName)
        {
            // Captures the number in the checkbox value whose next cell holds the user name; an
            // empty string comes back when no row matches.
            return Regex.Match(site.Html, "value=\"([0-9]+)\" /></td>\\s*<td>" + userName + "<").Groups[1].Value;
        }

        private static string Row(string html, string name)
        {
            // Matches from the start of a project row to a cell holding the name, without passing
            // a closing tr, and then on to that row's end, so the text returned is that project's
            // row alone.
            return Regex.Match(html, "<tr class=\"project\">(?:(?!</tr>)[\\s\\S])*>" + name + "<[\\s\\S]*?</tr>").Value;
        }

        [Fact]
        public void NewProjectIsListedAndOneWithoutNameIsRefused()
        {
            string userName;
            var site = SiteClient.NewAccount(out userName);

            NewProject(site, "Apollo");
            Assert.Equal("/Projects/Index", site.Path);
            Assert.Contains(">Apollo<", site.Html);
            Assert.Contains("2026", site.Html);

            site.Get("/Projects/New").Post("/Projects/New", "Id", "0", "Name", "", "Start", "2026-12-14", "End", "2027-03-01");
            Assert.Contains("'Name' must not be empty.", site.Html);
            site.Get("/Projects/Index");
            // Only Apollo's row remains, so the project without a name was not saved.
            Assert.Single(Regex.Matches(site.Html, "class=\"project\""));
        }

        [Fact]
        public void EditRenamesTheProject()
        {
            string userName;
            var site = SiteClient.NewAccount(out userName);
            var id = NewProject(site, "Apollo");

            site.Get("/Projects/Edit?projectId=" + id);
            Assert.Contains("To the moon", site.Html);
            site.Post("/Projects/Edit", "Id", id.ToString(), "Name", "Artemis", "Start", "2026-12-14", "End", "2027-03-01", "Default", "false");

            Assert.Equal("/Projects/Index", site.Path);
            Assert.Contains(">Artemis<", site.Html);
            Assert.DoesNotContain(">Apollo<", site.Html);
        }

        [Fact]
        public void DefaultProjectIsMarkedAndChosenAtSignIn()
        {
            string userName;
            var site = SiteClient.NewAccount(out userName);
            NewProject(site, "Gemini");
            NewProject(site, "Apollo", true);
            Assert.Contains("<td>Default</td>", Row(site.Html, "Apollo"));
            // Gemini, made first without the default flag, stays unmarked.
            Assert.DoesNotContain("<td>Default</td>", Row(site.Html, "Gemini"));

            site.Get("/Account/Logout");
            site = SiteClient.SignedIn(userName, "secret");

            // Signing in with a default project lands on the dashboard instead of the project
            // list.
            Assert.Equal("/Dashboard/Index", site.Path);
        }

        [Fact]
        public void TeamMembersAreAddedAndRemoved()
        {
            string member;
            var other = SiteClient.NewAccount(out member);
            string userName;
            var site = SiteClient.NewAccount(out userName);
            var id = NewProject(site, "Apollo");
            site.Get("/Projects/SelectProject?projectId=" + id).Get("/Team/Add");
            var memberId = UserId(site, member);

            site.Post("/Team/Add", "userIds", memberId);
            Assert.Equal("/Team/Index", site.Path);
            // Two rows are shown: the creator and the added member. Posting Add or Remove with no
            // userIds leaves the team as it was.
            Assert.Equal(2, Regex.Matches(site.Html, "class=\"member\"").Count);
            site.Post("/Team/Add");
            Assert.Equal("/Team/Index", site.Path);
            site.Post("/Team/Remove");
            Assert.Equal(2, Regex.Matches(site.Html, "class=\"member\"").Count);

            site.Post("/Team/Remove", "userIds", memberId);
            Assert.Single(Regex.Matches(site.Html, "class=\"member\""));
            // Removing the member leaves only the creator, and the member's name is gone from the
            // page.
            Assert.DoesNotContain(member, site.Html);
        }

        [Fact]
        public void UserPageShowsTheSignedInUser()
        {
            string userName;
            var site = SiteClient.NewAccount(out userName);

            site.Get("/User/Index");

            Assert.Contains("<h2>" + userName + "</h2>", site.Html);
            Assert.Contains(userName + "@example.org", site.Html);
        }
    }
}
