namespace Peak.Web.Controllers.Providers
{
    /// <summary>
    /// The outcome of creating an account.
    /// </summary>
    public enum CreateUserStatus
    {
        Success,
        DuplicateUserName,
        DuplicateEmail
    }
}
