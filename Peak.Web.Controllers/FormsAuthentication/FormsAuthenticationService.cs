/*
 * Passes sign-in and sign-out straight to ASP.NET forms authentication, behind
 * IFormsAuthenticationService.
 */
namespace Peak.Web.Controllers.FormsAuthentication
{
    /// <summary>
    /// Forms authentication of ASP.NET, as configured in Web.config.
    /// </summary>
    public class FormsAuthenticationService : IFormsAuthenticationService
    {
        /// <summary>
        /// When createPersistentCookie is false, the cookie lasts only as long as the browser
        /// session.
        /// </summary>
        public void SignIn(string userName, bool createPersistentCookie)
        {
            System.Web.Security.FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
        }

        public void SignOut()
        {
            System.Web.Security.FormsAuthentication.SignOut();
        }
    }
}
