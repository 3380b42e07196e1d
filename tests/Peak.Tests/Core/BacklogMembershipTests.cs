/*
 * Checks that project and sprint totals of story points and effort follow stories as they join and
 * leave. Removing a story from its project also takes it out of its sprint. A sprint holds a story
 * only once and gives it up when another sprint takes it.
 */
using System;
using Peak.Core;
using Xunit;

namespace Peak.Tests.Core
{
    /// <summary>
    /// Adding and removing stories keeps the project's and the sprint's totals.
    /// </summary>
    public class BacklogMembershipTests
    {
        private static Story EstimatedStory(int points, double hours)
        {
            var story = new Story { StoryPoints = points };
            story.AddTask(new Task { EstimatedEffort = TimeSpan.FromHours(hours) });
            return story;
        }

        [Fact]
        public void ProjectAddsAndRemovesStoryTotals()
        {
            var project = new Project();
            var sprint = new Sprint();
            var story = EstimatedStory(5, 4);

            project.AddStory(story);
            sprint.AddStory(story);
            Assert.Equal(5, project.StoryPoints);
            Assert.Equal(TimeSpan.FromHours(4), project.EstimatedEffort);

            // The story is still in the sprint here, and removing it from the project also clears
            // the sprint's totals and both back references.
            project.RemoveStory(story);

            Assert.Equal(0, project.StoryPoints);
            Assert.Equal(TimeSpan.Zero, project.RemainingEffort);
            Assert.Equal(0, sprint.EstimatedVelocity);
            Assert.Equal(TimeSpan.Zero, sprint.RemainingEffort);
            Assert.Null(story.Sprint);
            Assert.Null(story.Project);
            Assert.Empty(sprint.Stories);

            var done = new Story { StoryPoints = 2, Status = StoryStatus.Done };
            project.AddStory(done);
            sprint.AddStory(done);
            project.RemoveStory(done);
            // A done story counts towards RealVelocity, so 0 here shows its 2 points were taken
            // back.
            Assert.Equal(0, sprint.RealVelocity);
        }

        [Fact]
        public void SprintCountsAStoryOnceAndMovesIt()
        {
            var first = new Sprint();
            var second = new Sprint();
            var story = EstimatedStory(3, 2);

            first.AddStory(story);
            first.AddStory(story);
            Assert.Equal(3, first.EstimatedVelocity);
            Assert.Single(first.Stories);

            // Adding to a second sprint moves the story, and the first sprint drops its 3 points
            // and 2 hours.
            second.AddStory(story);

            Assert.Equal(0, first.EstimatedVelocity);
            Assert.Equal(TimeSpan.Zero, first.RemainingEffort);
            Assert.Equal(3, second.EstimatedVelocity);
            Assert.Equal(TimeSpan.FromHours(2), second.RemainingEffort);

            second.RemoveStory(story);
            Assert.Equal(0, second.EstimatedVelocity);
            Assert.Null(story.Sprint);
        }
    }
}
