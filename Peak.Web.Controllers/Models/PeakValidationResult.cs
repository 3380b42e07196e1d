/*
 * Adapts a FluentValidation ValidationFailure to SharpArch's IValidationResult. It copies the
 * attempted value, the message and the property name, and stores the caller-supplied type as
 * ClassContext.
 */
using SharpArch.Core.CommonValidator;
using System;
using FluentValidation.Results;

namespace Peak.Web.Controllers.Models
{
    public class PeakValidationResult: IValidationResult
    {
        public object AttemptedValue { get; set; }

        public Type ClassContext { get; set; }

        public string Message { get; set; }

        public string PropertyName { get; set; }

        public PeakValidationResult(ValidationFailure failure, Type classContext)
        {
            AttemptedValue = failure.AttemptedValue;
            Message = failure.ErrorMessage;
            PropertyName = failure.PropertyName;
            ClassContext = classContext;
        }
    }
}
