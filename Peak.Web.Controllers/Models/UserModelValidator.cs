using System.Web;
using FluentValidation;
using Peak.Resources;

namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// Equality is checked in its own rule, so a mismatch is reported separately from the
    /// required-field errors on both password fields.
    /// </summary>
    class UserModelValidator : AbstractValidator<UserModel>
    {
        public UserModelValidator()
        {
            RuleFor(f => f.UserName).NotNull().NotEmpty();
            RuleFor(f => f.Email).NotNull().NotEmpty().EmailAddress();
            RuleFor(f => f.Password).NotNull().NotEmpty();
            RuleFor(f => f.ReEnteredPassword).NotNull().NotEmpty();

            // must come after the better error, or the custom error with the property name gets overriden
            RuleFor(f => f.Password).Equal(f => f.ReEnteredPassword).WithMessage(ValidationErrors.PasswordMismatch);
        }
    }
}
