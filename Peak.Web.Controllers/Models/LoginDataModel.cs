/*
 * Holds the login form input, with RememberMe starting false. The paired validator rejects a null
 * or empty user name or password. ReturnUrl is not checked.
 */
using FluentValidation;
using Peak.Resources;

namespace Peak.Web.Controllers.Models
{
    public class LoginDataModel : ModelBase
    {
        public LoginDataModel()
            : base(() => new LoginDataModelValidator())
        {
            RememberMe = false;
        }

        public string UserName { get; set; }
        public string Password { get; set; }
        public bool RememberMe { get; set; }
        public string ReturnUrl { get; set; }
    }

    public class LoginDataModelValidator : AbstractValidator<LoginDataModel>
    {
        public LoginDataModelValidator()
        {
            RuleFor(f => f.UserName).NotNull().NotEmpty();
            RuleFor(f => f.Password).NotNull().NotEmpty();
        }
    }
}
