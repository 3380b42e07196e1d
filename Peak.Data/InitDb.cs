/*
 * Seeds the database with an administrator user and a sample project that lists that user, inside
 * one transaction on the current NHibernate session. Initialize creates the admin first, because
 * the project refers to the saved user. Both saves become permanent only at the commit, so an
 * exception before it leaves the transaction uncommitted.
 */
using System.Configuration;
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Data.NHibernate;

namespace Peak.Data{
    public class InitDb
    {
        private readonly IUserRepository _userRepository;
        private readonly IProjectRepository _projectRepository;

        public InitDb(IUserRepository userRepository, IProjectRepository projectRepository)
        {
            _userRepository = userRepository;
            _projectRepository = projectRepository;
        }

        public void Initialize()
        {
            using (var transaction = NHibernateSession.Current.BeginTransaction())
            {
                var admin = AddAdmin();
                AddSampleProject(admin);
                transaction.Commit();
            }
        }

        void AddSampleProject(User user)
        {
            var project = new Project();
            project.Name = "Sample project";
            project.Users.Add(user);

            _projectRepository.SaveOrUpdate(project);
        }

        User AddAdmin()
        {
            var user = new User();
            user.UserName = "Admin";
            // The first password comes from the site's settings (appSettings AdminPassword).
            user.SetPassword(ConfigurationManager.AppSettings["AdminPassword"]);
            // The saved instance is returned so that the sample project links to it.
            return _userRepository.Save(user);
        }
    }
}
