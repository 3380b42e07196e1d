/*
 * Checks how effort and story points set on tasks, bugs and stories reach the story, its project
 * and its sprint. Each parent moves by the change rather than being summed again, and disabling
 * rules stops this. Each test builds a fresh project and sprint that share one empty story.
 */
using System;
using Peak.Core;
using Xunit;

namespace Peak.Tests.Core
{
    /// <summary>
    /// Effort moves up from tasks and bugs to the story, its project and its sprint as deltas.
    /// </summary>
    public class EffortRollUpTests
    {
        private static Story StoryInProjectAndSprint(out Project project, out Sprint sprint)
        {
            project = new Project();
            sprint = new Sprint { Start = DateTime.Today, End = DateTime.Today.AddDays(14) };
            var story = new Story();
            project.AddStory(story);
            sprint.AddStory(story);
            return story;
        }

        [Fact]
        public void TaskEffortReachesStoryProjectAndSprint()
        {
            Project project;
            Sprint sprint;
            var story = StoryInProjectAndSprint(out project, out sprint);
            var task = new Task { EstimatedEffort = TimeSpan.FromHours(4) };

            story.AddTask(task);
            // Adding the task put 4 hours into remaining effort, so this is a change of minus 1
            // that brings every total to 3.
            task.RemainingEffort = TimeSpan.FromHours(3);
            task.CurrentEffort = TimeSpan.FromHours(1);

            Assert.Equal(TimeSpan.FromHours(4), story.EstimatedEffort);
            Assert.Equal(TimeSpan.FromHours(3), story.RemainingEffort);
            Assert.Equal(TimeSpan.FromHours(3), project.RemainingEffort);
            Assert.Equal(TimeSpan.FromHours(3), sprint.RemainingEffort);
            Assert.Equal(TimeSpan.FromHours(1), project.CurrentEffort);
        }

        [Fact]
        public void BugEffortMovesByTheDifferenceOnly()
        {
            Project project;
            Sprint sprint;
            var story = StoryInProjectAndSprint(out project, out sprint);
            story.AddTask(new Task { EstimatedEffort = TimeSpan.FromHours(2) });
            var bug = new Bug { EstimatedEffort = TimeSpan.FromHours(3) };
            story.AddBug(bug);

            // Totals were 2 + 3 = 5, and raising the bug by 2 hours gives 7; remaining effort up
            // the chain follows the estimate.
            bug.EstimatedEffort = TimeSpan.FromHours(5);

            Assert.Equal(TimeSpan.FromHours(7), story.EstimatedEffort);
            Assert.Equal(TimeSpan.FromHours(7), project.RemainingEffort);
            Assert.Equal(TimeSpan.FromHours(7), sprint.RemainingEffort);
        }

        [Fact]
        public void DisabledRulesLeaveParentTotalsAsTheyAre()
        {
            Project project;
            Sprint sprint;
            var story = StoryInProjectAndSprint(out project, out sprint);
            var task = new Task { EstimatedEffort = TimeSpan.FromHours(4) };
            story.AddTask(task);

            // With rules off on both task and story, none of the three changes below reaches a
            // parent, so totals keep the 4 hours from AddTask and 0 points.
            task.SetRulesEnabled(false);
            story.SetRulesEnabled(false);
            task.RemainingEffort = TimeSpan.FromHours(1);
            story.StoryPoints = 8;
            story.RemainingEffort = TimeSpan.FromHours(1);

            Assert.Equal(TimeSpan.FromHours(4), story.EstimatedEffort);
            Assert.Equal(0, project.StoryPoints);
            Assert.Equal(TimeSpan.FromHours(4), project.RemainingEffort);
            Assert.Equal(TimeSpan.FromHours(4), sprint.RemainingEffort);
        }

        [Fact]
        public void StoryPointsMoveProjectAndSprintVelocity()
        {
            Project project;
            Sprint sprint;
            var story = StoryInProjectAndSprint(out project, out sprint);

            story.StoryPoints = 3;
            // Going from 3 to 8 adds 5, so the totals are 8, not 11.
            story.StoryPoints = 8;

            Assert.Equal(8, project.StoryPoints);
            Assert.Equal(8, sprint.EstimatedVelocity);
        }
    }
}
