namespace Peak.Web.Controllers.Providers
{
    /// <summary>
    /// Checks passwords and creates accounts.
    /// </summary>
    public interface IMembershipService
    {
        bool ValidateUser(string userName, string password);
        CreateUserStatus CreateUser(string userName, string password, string email);
    }
}
