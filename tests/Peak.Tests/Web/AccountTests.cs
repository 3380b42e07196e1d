/*
 * Drives the running site through SiteClient to check sign-in, account creation, project selection
 * and sign-out, judging each step by the path a request lands on and the text of that page. The
 * tests rely on a seeded Admin account with password password and a project named Sample project.
 */
using Peak.Resources;
using Xunit;

namespace Peak.Tests.Web
{
    /// <summary>
    /// Signing in, creating an account and signing out on the running site.
    /// </summary>
    public class AccountTests
    {
        [Fact]
        public void AdminSignsInToTheProjectListWithTheSeededProjectOnce()
        {
            var site = SiteClient.SignedIn();

            Assert.Equal("/Projects/Index", site.Path);
            // A single match shows the seeded project is listed once, not duplicated.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(site.Html, ">Sample project<"));
        }

        [Fact]
        public void SignInRefusesAnEmptyUserNameAndAWrongPassword()
        {
            // A refused sign-in stays on the login page and shows the validation message instead
            // of redirecting to the project list.
            var site = new SiteClient().Post("/Account/Login", "UserName", "", "Password", "password");
            Assert.Equal("/Account/Login", site.Path);
            Assert.Contains("'User Name' must not be empty.", site.Html);

            site.Post("/Account/Login", "UserName", "Admin", "Password", "wrong");
            Assert.Equal("/Account/Login", site.Path);
            Assert.Contains(ValidationErrors.InvalidUserNameOrPassword, site.Html);
        }

        [Fact]
        public void CreateAccountRefusesMismatchAndDuplicatesThenSignsIn()
        {
            var site = new SiteClient();
            site.Post("/Account/CreateAccount", "UserName", "carol", "Email", "carol@example.org", "Password", "a", "ReEnteredPassword", "b");
            Assert.Contains(ValidationErrors.PasswordMismatch, site.Html);

            site.Post("/Account/CreateAccount", "UserName", "Admin", "Email", "admin2@example.org", "Password", "a", "ReEnteredPassword", "a");
            Assert.Contains(CreateUserStatusMessages.DuplicateUserName, site.Html);

            string userName;
            var created = SiteClient.NewAccount(out userName);
            Assert.Equal("/Projects/Index", created.Path);
            Assert.Contains(">" + userName + "<", created.Html);

            site.Post("/Account/CreateAccount", "UserName", "other" + userName, "Email", userName + "@example.org", "Password", "a", "ReEnteredPassword", "a");
            Assert.Contains(CreateUserStatusMessages.DuplicateEmail, site.Html);

            // NewAccount sets the password secret, so signing in again with it reaches the project
            // list.
            var again = SiteClient.SignedIn(userName, "secret");
            Assert.Equal("/Projects/Index", again.Path);
        }

        [Fact]
        public void ChoosingAProjectGoesToTheDashboardAndSigningOutLocksThePages()
        {
            var site = SiteClient.SignedIn();
            site.Get("/Projects/SelectProject?projectId=" + site.FirstId("projectId", "Sample project"));
            Assert.Equal("/Dashboard/Index", site.Path);

            site.Get("/Account/Logout");
            Assert.Equal("/Account/Login", site.Path);
            // After logout, a direct request for the dashboard is redirected to the login page.
            site.Get("/Dashboard/Index");
            Assert.Equal("/Account/Login", site.Path);
        }
    }
}
