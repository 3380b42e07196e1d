namespace Peak.Web.Controllers.FormsAuthentication
{
    /// <summary>
    /// Issues and removes the sign-in cookie.
    /// </summary>
    public interface IFormsAuthenticationService
    {
        void SignIn(string userName, bool createPersistentCookie);
        void SignOut();
    }
}
