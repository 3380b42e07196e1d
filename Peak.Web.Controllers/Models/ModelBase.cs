/*
 * Base for form models that validate themselves with FluentValidation. Subclasses pass a factory
 * for their validator, and each check wraps the failures as PeakValidationResult entries tagged
 * with the model's runtime type.
 */
using FluentValidation;
using SharpArch.Core.CommonValidator;
using System.Collections.Generic;
using System;

namespace Peak.Web.Controllers.Models
{
    public class ModelBase : IValidatable
    {
        /// <summary>
        /// A factory rather than an instance, so a new validator is built on every
        /// ValidationResults call; null means the model has no rules.
        /// </summary>
        private readonly Func<IValidator> _validator;

        public ModelBase(Func<IValidator> validator)
        {
            _validator = validator;
        }

        public bool IsValid()
        {
            // IsValid runs the full validation again each time it is called.
            return ValidationResults().Count == 0;
        }

        public ICollection<IValidationResult> ValidationResults()
        {
            List<IValidationResult> list = new List<IValidationResult>();

            if (_validator == null)
                return list;

            FluentValidation.Results.ValidationResult validationResult = _validator().Validate(new ValidationContext<object>(this));

            if (validationResult.Errors.Count > 0)
            {
                foreach (FluentValidation.Results.ValidationFailure validationFailure in validationResult.Errors)
                {
                    list.Add(new PeakValidationResult(validationFailure, GetType()));
                }
            }
            return list;
        }
    }
}
