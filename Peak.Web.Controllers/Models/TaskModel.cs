using System;
using System.Linq;
using Peak.Core;
using FluentValidation;
using System.Collections.Generic;
using Peak.Resources;

namespace Peak.Web.Controllers.Models
{
    public class TaskModel : ModelBase
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public TimeSpan RemainingEffort { get; set; }
        public TaskStatus Status { get; set; }
        public string AssignedTo { get; set; }
        public string Category { get; set; }

        public int StoryId { get; set; }
        
        public IList<string> Categories { get; set; }
        
        /// <summary>
        /// New tasks start ToDo with an empty category list, so views can list categories without a
        /// null check.
        /// </summary>
        public TaskModel()
            : base(()=>new TaskModelValidator())
        {
            Status = TaskStatus.ToDo;
            Categories = new List<string>();
        }
        
        public TaskModel(IList<string> categories)
            : this()
        {
            // The caller's list replaces the empty default as is, so passing null leaves
            // Categories null.
            Categories = categories;
        }
        
        public TaskModel(Task task, IList<string> categories)
            : this(categories)
        {
            Id = task.Id;
            // task.Story must be set, or this line throws.
            StoryId = task.Story.Id;
            Description = task.Description;
            Name = task.Name;
            Category = task.Category;
            RemainingEffort = task.RemainingEffort;
            Status = task.Status;
            if (task.AssignedTo != null)
            {
                AssignedTo = task.AssignedTo.UserName;
            }
        }

        public void UpdateEdit(Task dbTask, IList<User> users)
        {
            dbTask.Name = Name;
            dbTask.Description = Description;
            dbTask.Category = Category;
            dbTask.RemainingEffort = RemainingEffort;
            dbTask.Status = Status;

            if (AssignedTo == null)
            {
                dbTask.AssignedTo = null;
            }
            else
            {
                // First throws when no user in the list has this name.
                dbTask.AssignedTo = users.First(f => f.UserName == AssignedTo);
            }
        }

        public void UpdateNew(Task dbTask, IList<User> users)
        {
            UpdateEdit(dbTask, users);
            // Runs after UpdateEdit, so on creation the estimate equals the first remaining effort
            // entered.
            dbTask.EstimatedEffort = RemainingEffort;
        }
    }
}
