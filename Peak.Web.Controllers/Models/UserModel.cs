namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// The account form: the password is entered twice.
    /// </summary>
    public class UserModel : ModelBase
    {
        public UserModel()
            : base(() => new UserModelValidator())
        {
        }

        public string UserName { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string ReEnteredPassword { get; set; }
    }
}
