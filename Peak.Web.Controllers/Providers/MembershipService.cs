/*
 * Checks sign-ins and creates accounts through the user repository; User does the password
 * hashing. ValidateUser loads the user by name and lets User.CheckPassword compare. CreateUser
 * refuses a taken name or e-mail before it saves a new user.
 */
using Peak.Core;
using Peak.Core.DataInterfaces;

namespace Peak.Web.Controllers.Providers
{
    /// <summary>
    /// Accounts kept as Users through the user repository.
    /// </summary>
    public class MembershipService : IMembershipService
    {
        private readonly IUserRepository _userRepository;

        public MembershipService(IUserRepository userRepository)
        {
            _userRepository = userRepository;
        }

        public bool ValidateUser(string userName, string password)
        {
            var user = _userRepository.GetByUserName(userName);
            // An unknown user name and a wrong password both give false, so callers cannot tell
            // them apart.
            return user != null && user.CheckPassword(password);
        }

        /// <summary>
        /// A user name or an e-mail that is already taken is refused.
        /// </summary>
        public CreateUserStatus CreateUser(string userName, string password, string email)
        {
            // The name is checked before the e-mail, so when both are taken the result is
            // DuplicateUserName.
            if (_userRepository.GetByUserName(userName) != null)
            {
                return CreateUserStatus.DuplicateUserName;
            }
            if (_userRepository.GetByEmail(email) != null)
            {
                return CreateUserStatus.DuplicateEmail;
            }
            var user = new User { UserName = userName, Email = email };
            // SetPassword stores a random salt and a PBKDF2 hash, not the password as entered.
            user.SetPassword(password);
            _userRepository.Save(user);
            return CreateUserStatus.Success;
        }
    }
}
