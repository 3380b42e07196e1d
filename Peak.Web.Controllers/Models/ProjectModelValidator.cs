/*
 * Rejects a project model whose name is null or empty; no other property is checked.
 */
using System.Linq.Expressions;
using Peak.Core;
using Peak.Resources;
using FluentValidation;

namespace Peak.Web.Controllers.Models
{
    public class ProjectModelValidator : AbstractValidator<ProjectModel>
    {
        public ProjectModelValidator()
        {
            RuleFor(f => f.Name).NotNull().NotEmpty();
        }
    }
}
