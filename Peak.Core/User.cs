using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using NHibernate.Validator.Constraints;
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    /// <summary>
    /// A person who signs in; only a salted hash of the password is kept.
    /// </summary>
    public class User : Entity
    {
        public User()
        {
            Roles = new List<Role>();
            // The profile is saved with the user, so it must exist before the first save.
            Profile = new Profile();
        }

        [NotNullNotEmpty]
        public virtual string UserName { get; set; }
        [NotNullNotEmpty]
        public virtual string Password { get; set; }
        public virtual string FirstName { get; set; }
        public virtual string LastName { get; set; }
        public virtual string Email { get; set; }
        public virtual Project DefaultProject { get; set; }
        public virtual IList<Role> Roles { get; set; }
        public virtual Profile Profile { get; set; }
        public virtual Token Token { get; set; }

        /// <summary>
        /// Stores the password as "salt:hash", both Base64.
        /// </summary>
        public virtual void SetPassword(string password)
        {
            var salt = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }
            Password = Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(Hash(password, salt));
        }

        public virtual bool CheckPassword(string password)
        {
            if (Password == null || password == null) return false;
            var parts = Password.Split(':');
            if (parts.Length != 2) return false;
            return parts[1] == Convert.ToBase64String(Hash(password, Convert.FromBase64String(parts[0])));
        }

        private static byte[] Hash(string password, byte[] salt)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                return pbkdf2.GetBytes(32);
            }
        }
    }
}
