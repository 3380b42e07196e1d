/*
 * Entity that holds a single reference to a default project.
 */
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class Profile : Entity
    {
        public virtual Project DefaultProject { get; set; }
    }
}
