/*
 * Checks the rules kept by Sprint.Status and Project.AddSprint. A project has one ongoing sprint,
 * starting needs every task estimated and writes the first burndown entry, and finishing needs
 * every story done. A refused change throws and leaves the status, the burndown and the project's
 * current sprint as they were.
 */
using System;
using System.Collections.Generic;
using Peak.Core;
using Xunit;

namespace Peak.Tests.Core
{
    /// <summary>
    /// The rules a sprint's status setter keeps.
    /// </summary>
    public class SprintStatusTests
    {
        /// <summary>
        /// A new sprint is in planning, and AddSprint makes it the project's current sprint.
        /// </summary>
        private static Sprint NewSprint(Project project)
        {
            var sprint = new Sprint { Start = DateTime.Today, End = DateTime.Today.AddDays(14) };
            project.AddSprint(sprint);
            return sprint;
        }

        private static Story StoryWithTask(Project project, Sprint sprint, TimeSpan estimate)
        {
            var story = new Story();
            project.AddStory(story);
            story.AddTask(new Task { EstimatedEffort = estimate });
            sprint.AddStory(story);
            return story;
        }

        [Fact]
        public void OnlyOneSprintOfAProjectIsOngoing()
        {
            var project = new Project();
            var first = NewSprint(project);

            Assert.Same(first, project.CurrentSprint);
            // A second sprint, also in planning, would be another ongoing one.
            Assert.Throws<OnlyOneOngoingSprintException>(() => project.AddSprint(new Sprint()));

            // A finished sprint is not ongoing, so it can join, but reopening it would make two.
            var finished = new Sprint { Status = SprintStatus.Finished };
            project.AddSprint(finished);
            Assert.Throws<OnlyOneOngoingSprintException>(() => finished.Status = SprintStatus.InProgress);
            Assert.Equal(SprintStatus.Finished, finished.Status);
        }

        [Fact]
        public void StartingNeedsEveryItemEstimated()
        {
            var project = new Project();
            var sprint = NewSprint(project);
            // A task with a zero estimate counts as not estimated.
            StoryWithTask(project, sprint, TimeSpan.Zero);

            Assert.Throws<NotEstimatedException>(() => sprint.Status = SprintStatus.InProgress);
            Assert.Equal(SprintStatus.Planning, sprint.Status);
            Assert.Empty(sprint.Burndown);

            // Reopening a finished sprint that holds an item without an estimate.
            var other = new Project();
            // Here the story is in no project, and the refusal still leaves other without a
            // current sprint.
            var finished = new Sprint { Status = SprintStatus.Finished };
            other.AddSprint(finished);
            var story = new Story();
            story.AddTask(new Task());
            finished.AddStory(story);
            Assert.Throws<NotEstimatedException>(() => finished.Status = SprintStatus.InProgress);
            Assert.Null(other.CurrentSprint);
        }

        [Fact]
        public void StartingRecordsTheFirstBurndownEntry()
        {
            var project = new Project();
            var sprint = NewSprint(project);
            StoryWithTask(project, sprint, TimeSpan.FromHours(6));

            sprint.Status = SprintStatus.InProgress;

            var entry = Assert.Single(sprint.Burndown);
            Assert.Equal(DateTime.Today, entry.Date);
            // The first entry takes today's date and the sprint's remaining 6 hours.
            Assert.Equal(TimeSpan.FromHours(6), entry.Effort);
        }

        [Fact]
        public void FinishingNeedsEveryStoryDoneAndFreesTheProject()
        {
            var project = new Project();
            var sprint = NewSprint(project);
            var story = StoryWithTask(project, sprint, TimeSpan.FromHours(6));
            story.StoryPoints = 5;
            sprint.Status = SprintStatus.InProgress;

            Assert.Throws<NotFinishedStoriesException>(() => sprint.Status = SprintStatus.Finished);
            Assert.Same(sprint, project.CurrentSprint);

            // The task must be done first, since a story cannot be set done while it has open
            // work.
            story.Tasks[0].Status = TaskStatus.Done;
            story.Status = StoryStatus.Done;
            sprint.Status = SprintStatus.Finished;

            Assert.Null(project.CurrentSprint);
            // RealVelocity counts the 5 points of the done story once the sprint is finished.
            Assert.Equal(5, sprint.RealVelocity);
        }
    }
}
