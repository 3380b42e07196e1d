/*
 * Pairs a token identifier string with its creation time and a validity date.
 */
using System;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class Token : Entity
    {
        public virtual string TokenId { get; set; }
        public virtual DateTime ValidDate { get; set; }
        public virtual DateTime Created { get; set; }
    }
}
