/*
 * Edit model for a project. The Project constructor copies a project's fields in for display, and
 * Update copies the editable ones back out. Both constructors hand the base class a factory that
 * creates a ProjectModelValidator.
 */
using System;
using Peak.Core;

namespace Peak.Web.Controllers.Models
{
    public class ProjectModel : ModelBase
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Vision { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public string DefinitionOfDone { get; set; }

        public bool Default { get; set; }

        public int StoryPoints { get; set; }

        /// <summary>
        /// Only the Project constructor sets this, and Update does not write it back.
        /// </summary>
        public TimeSpan RemainingEffort { get; private set; }
        
        public ProjectModel() : base(() => new ProjectModelValidator())
        {
            
        }
     
        /// <summary>
        /// Default comes from isDefault, not from the project.
        /// </summary>
        public ProjectModel(Project project, bool isDefault):base(() => new ProjectModelValidator())
        {
            Id = project.Id;
            Name = project.Name;
            Vision = project.Vision;
            Start = project.Start;
            End = project.End;
            DefinitionOfDone = project.DefinitionOfDone;
            Default = isDefault;
            StoryPoints = project.StoryPoints;
            RemainingEffort = project.RemainingEffort;
        }
        
        /// <summary>
        /// Writes only name, vision, dates and definition of done. Id, Default, StoryPoints and
        /// RemainingEffort are left untouched on the project.
        /// </summary>
        public void Update(Project project)
        {
            project.Name = Name;
            project.Vision = Vision;
            project.Start = Start;
            project.End = End;
            project.DefinitionOfDone = DefinitionOfDone;
        }
    }
}
