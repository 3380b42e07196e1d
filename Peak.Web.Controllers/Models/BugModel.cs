/*
 * Moves a bug between the Bug entity and the web layer. The entity constructor copies fields out,
 * reducing the story to its id and the assignee to a user name. UpdateEdit and UpdateNew copy the
 * edited fields back onto an entity. The base class receives a factory for BugModelValidator.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Peak.Core;
using FluentValidation;
using Peak.Resources;

namespace Peak.Web.Controllers.Models
{
    public class BugModel : ModelBase
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public TimeSpan RemainingEffort { get; set; }
        public BugStatus Status { get; set; }
        public string AssignedTo { get; set; }

        public int StoryId { get; set; }
        
        public BugModel()
            : base(() => new BugModelValidator())
        {
        }

        public BugModel(Bug bug)
            : this()
        {
            Id = bug.Id;
            Name = bug.Name;
            Description = bug.Description;
            RemainingEffort = bug.RemainingEffort;
            Status = bug.Status;
            // bug.Story must be set, or this line throws.
            StoryId = bug.Story.Id;
            if (bug.AssignedTo != null)
            {
                AssignedTo = bug.AssignedTo.UserName;
            }
        }

        /// <summary>
        /// Runs UpdateEdit first, so RemainingEffort is already written; the entered effort also
        /// becomes the estimate, which only happens on creation.
        /// </summary>
        public void UpdateNew(Bug dbBug, IList<User> users)
        {
            UpdateEdit(dbBug, users);
            dbBug.EstimatedEffort = RemainingEffort;
        }

        public void UpdateEdit(Bug dbBug, IList<User> users)
        {
            dbBug.Name = Name;
            dbBug.Description = Description;
            dbBug.RemainingEffort = RemainingEffort;
            dbBug.Status = Status;

            if (AssignedTo == null)
            {
                dbBug.AssignedTo = null;
            }
            else
            {
                // First throws if no user in the list has this name, so users must include the
                // assignee.
                dbBug.AssignedTo = users.First(f => f.UserName == AssignedTo);
            }
        }
    }
}
