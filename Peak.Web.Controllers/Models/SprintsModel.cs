using System.Collections.Generic;

namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// The project's sprints as listed on the sprints page.
    /// </summary>
    public class SprintsModel
    {
        public SprintsModel(IList<SprintModel> sprints)
        {
            Sprints = sprints;
        }

        public IList<SprintModel> Sprints { get; private set; }
    }
}
