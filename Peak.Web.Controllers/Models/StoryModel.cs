/*
 * Carries a story's fields between the story forms and the Story entity, validated by a
 * StoryModelValidator handed to ModelBase. The Story constructor fills the form for editing.
 * UpdateNew copies the form back without the status, and UpdateEdit also sets the status.
 */
using Peak.Core;

namespace Peak.Web.Controllers.Models
{
    public class StoryModel : ModelBase
    {
        /// <summary>
        /// Id is 0 for a new story; on edit it names the story, which StoryController loads again.
        /// </summary>
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string HowToDemo { get; set; }
        public string Category { get; set; }
        public int Priority { get; set; }
        public int StoryPoints { get; set; }
        public StoryStatus Status { get; set; }

        /// <summary>
        /// The parameterless constructor is the one the MVC model binder uses; the validator is
        /// passed as a factory.
        /// </summary>
        public StoryModel()
            : base(() => new StoryModelValidator())
        {
        }

        public StoryModel(Story story)
            : this()
        {
            Id = story.Id;
            Name = story.Name;
            Description = story.Description;
            HowToDemo = story.HowToDemo;
            Category = story.Category;
            Priority = story.Priority;
            StoryPoints = story.StoryPoints;
            Status = story.Status;
        }

        /// <summary>
        /// A new story keeps the status it starts with.
        /// </summary>
        public void UpdateNew(Story story)
        {
            story.Name = Name;
            story.Description = Description;
            story.HowToDemo = HowToDemo;
            story.Category = Category;
            story.Priority = Priority;
            story.StoryPoints = StoryPoints;
        }

        /// <summary>
        /// The status goes last; the story's rules may refuse it.
        /// </summary>
        public void UpdateEdit(Story story)
        {
            UpdateNew(story);
            story.Status = Status;
        }
    }
}
