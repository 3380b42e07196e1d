// Stand-in for S#arp Architecture (SharpArch.Core.CommonValidator): an object that validates itself.
using System.Collections.Generic;

namespace SharpArch.Core.CommonValidator
{
    /// <summary>An object that can report whether it is valid and why not.</summary>
    public interface IValidatable
    {
        bool IsValid();
        ICollection<IValidationResult> ValidationResults();
    }
}
