/*
 * Checks how a story's status is derived and guarded. With open tasks it is to do or in progress,
 * with none open it waits in Verify, and a new bug reopens it. Setting it done with open work, or
 * starting work while its sprint is still planning, throws and leaves the status unchanged.
 */
using System;
using Peak.Core;
using Xunit;

namespace Peak.Tests.Core
{
    /// <summary>
    /// A story's status follows its open tasks and bugs, and its setter refuses what the rules do
    /// not allow.
    /// </summary>
    public class StoryStatusTests
    {
        [Fact]
        public void StatusFollowsOpenTasksAndBugs()
        {
            var story = new Story();
            var task = new Task { EstimatedEffort = TimeSpan.FromHours(2) };
            story.AddTask(task);
            Assert.Equal(StoryStatus.ToDo, story.Status);

            task.Status = TaskStatus.InProgress;
            Assert.Equal(StoryStatus.InProgress, story.Status);

            task.Status = TaskStatus.Done;
            // With no open task the story waits in Verify and its remaining effort drops to zero.
            Assert.Equal(StoryStatus.Verify, story.Status);
            Assert.Equal(TimeSpan.Zero, story.RemainingEffort);

            story.AddBug(new Bug { EstimatedEffort = TimeSpan.FromHours(1) });
            // An open bug with an estimate sends it back to InProgress.
            Assert.Equal(StoryStatus.InProgress, story.Status);
            Assert.Equal(1, story.OpenedBugCount);
        }

        [Fact]
        public void RemovingTheLastOpenTaskLeavesTheStoryToVerify()
        {
            var story = new Story();
            var task = new Task { EstimatedEffort = TimeSpan.FromHours(2) };
            story.AddTask(task);

            story.RemoveTask(task);

            // With no task left there is nothing open, so the story also goes to Verify.
            Assert.Equal(StoryStatus.Verify, story.Status);
            Assert.Equal(TimeSpan.Zero, story.EstimatedEffort);
            Assert.Null(task.Story);
        }

        [Fact]
        public void DoneIsRefusedWhileWorkIsOpen()
        {
            var story = new Story();
            story.AddTask(new Task { EstimatedEffort = TimeSpan.FromHours(2) });

            Assert.Throws<NotFinishedTasksOrBugsException>(() => story.Status = StoryStatus.Done);
            Assert.Equal(StoryStatus.ToDo, story.Status);
        }

        [Fact]
        public void WorkCannotStartWhileTheSprintIsInPlanning()
        {
            var sprint = new Sprint { Start = DateTime.Today, End = DateTime.Today.AddDays(14) };
            var story = new Story();
            sprint.AddStory(story);
            var task = new Task { EstimatedEffort = TimeSpan.FromHours(2) };
            story.AddTask(task);

            // Both the story and the task refuse to start while their sprint is in planning,
            // though adding the task was allowed.
            Assert.Throws<SprintPlaningException>(() => story.Status = StoryStatus.InProgress);
            Assert.Throws<SprintPlaningException>(() => task.Status = TaskStatus.InProgress);
        }

        [Fact]
        public void UnestimatedWorkIsRefusedOnceTheSprintIsPlanned()
        {
            var project = new Project();
            var sprint = new Sprint { Start = DateTime.Today, End = DateTime.Today.AddDays(14) };
            project.AddSprint(sprint);
            var story = new Story();
            project.AddStory(story);
            sprint.AddStory(story);
            // The story has no tasks yet, so starting the sprint finds nothing unestimated.
            sprint.Status = SprintStatus.InProgress;

            // Once the sprint is running, a task or bug without an estimate cannot join its
            // stories.
            Assert.Throws<NotEstimatedException>(() => story.AddTask(new Task()));
            Assert.Throws<NotEstimatedException>(() => story.AddBug(new Bug()));
        }
    }
}
