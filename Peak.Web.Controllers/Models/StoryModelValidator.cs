/*
 * Requires a story model to have a non-empty name and story points of zero or more.
 */
using System.Linq.Expressions;
using Peak.Core;
using Peak.Resources;
using FluentValidation;

namespace Peak.Web.Controllers.Models
{
    public class StoryModelValidator : AbstractValidator<StoryModel>
    {
        public StoryModelValidator()
        {
            RuleFor(f => f.Name).NotNull().NotEmpty();
            RuleFor(f => f.StoryPoints).GreaterThanOrEqualTo(0);
        }
    }
}
