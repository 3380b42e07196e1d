/*
 * Requires a task model to have a non-empty name and a remaining effort of zero or more.
 */
using System.Linq.Expressions;
using Peak.Core;
using Peak.Resources;
using FluentValidation;

namespace Peak.Web.Controllers.Models
{
    class TaskModelValidator : AbstractValidator<TaskModel>
    {
        public TaskModelValidator()
        {
            RuleFor(f => f.Name).NotNull().NotEmpty();
            RuleFor(f => f.RemainingEffort).GreaterThanOrEqualTo(default(System.TimeSpan));
        }
    }
}
