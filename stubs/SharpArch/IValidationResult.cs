// Stand-in for S#arp Architecture (SharpArch.Core.CommonValidator): one validation failure.
using System;

namespace SharpArch.Core.CommonValidator
{
    /// <summary>One validation failure of a property.</summary>
    public interface IValidationResult
    {
        object AttemptedValue { get; }
        Type ClassContext { get; }
        string Message { get; }
        string PropertyName { get; }
    }
}
