/*
 * Saves a project with one sprint and deletes the sprint through SprintRepository in its own
 * transaction. It then reads again in a new session to see the sprint gone and the project kept.
 */
using System;
using Peak.Core;
using Peak.Data;
using SharpArch.Data.NHibernate;
using Xunit;

namespace Peak.Tests.Data
{
    /// <summary>
    /// A sprint deleted through its repository against PostgreSQL.
    /// </summary>
    public class SprintRepositoryTests
    {
        [Fact]
        public void DeletingASprintKeepsItsProject()
        {
            var project = new Project { Name = "Sprints", Created = DateTime.Now, CreatedBy = "test" };
            var sprint = new Sprint { Name = "Old", Created = DateTime.Now, Status = SprintStatus.Finished, Start = DateTime.Today, End = DateTime.Today };
            project.AddSprint(sprint);
            Database.Save(project);

            var sprints = new SprintRepository();
            using (var transaction = NHibernateSession.Current.BeginTransaction())
            {
                sprints.Delete(sprints.Get(sprint.Id));
                transaction.Commit();
            }
            // Closing the session makes the Gets below open a new one and read the database, not
            // the session cache.
            NHibernateSession.CloseCurrent();

            Assert.Null(sprints.Get(sprint.Id));
            Assert.NotNull(new ProjectRepository().Get(project.Id));
            NHibernateSession.CloseCurrent();
        }
    }
}
