using System.Collections.Generic;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    /// <summary>
    /// Used for role-based security
    /// </summary>
    public class Role : Entity
    {
        /// <summary>
        /// Unique name of this role.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// All users in this role.
        /// </summary>
        public virtual IList<User> UsersInRole { get; set; }

    }
}
