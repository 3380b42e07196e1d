/*
 * Requires a non-empty sprint name. Start and End must lie strictly between DateTime.MinValue and
 * MaxValue, so an unset default date fails, and End must not be earlier than Start.
 */
using System.Linq.Expressions;
using Peak.Core;
using Peak.Resources;
using FluentValidation;
using System;

namespace Peak.Web.Controllers.Models
{
    public class SprintModelValidator : AbstractValidator<SprintModel>
    {
        public SprintModelValidator()
        {
            RuleFor(f => f.Name).NotNull().NotEmpty();
            RuleFor(f => f.Start).GreaterThan(DateTime.MinValue).LessThan(DateTime.MaxValue);
            RuleFor(f => f.End).GreaterThan(DateTime.MinValue).LessThan(DateTime.MaxValue).GreaterThanOrEqualTo(f => f.Start);
        }
    }
}
