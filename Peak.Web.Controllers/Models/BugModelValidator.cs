/*
 * Requires a bug model to have a non-empty name and a remaining effort of zero or more, so any
 * negative TimeSpan fails.
 */
using System.Linq.Expressions;
using Peak.Core;
using Peak.Resources;
using FluentValidation;

namespace Peak.Web.Controllers.Models
{
    public class BugModelValidator: AbstractValidator<BugModel>
    {
        public BugModelValidator()
        {
            RuleFor(f => f.Name).NotNull().NotEmpty();
            RuleFor(f => f.RemainingEffort).GreaterThanOrEqualTo(default(System.TimeSpan));
        }
    }
}
