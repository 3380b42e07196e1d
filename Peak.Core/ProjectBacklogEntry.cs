/*
 * Stores story points left and added for one sprint; a project keeps a list of these as its
 * burndown.
 */
using SharpArch.Core.DomainModel;

namespace Peak.Core
{
    public class ProjectBacklogEntry : Entity
    {
        public virtual int StoryPointsLeft { get; set; }
        public virtual int StoryPointsAdded { get; set; }
        public virtual Sprint Sprint { get; set; }
    }
}
