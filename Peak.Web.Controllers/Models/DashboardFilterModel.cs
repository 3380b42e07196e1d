namespace Peak.Web.Controllers.Models
{
    /// <summary>
    /// The dashboard's filter form; it starts with the user's own open work.
    /// </summary>
    public class DashboardFilterModel
    {
        public DashboardFilterModel(string userName)
        {
            AssignedTo = userName;
            StatusToDo = StatusInProgress = StatusReadyForTest = true;
        }

        public bool StatusToDo { get; set; }
        public bool StatusInProgress { get; set; }
        public bool StatusReadyForTest { get; set; }
        public bool StatusDone { get; set; }
        public string AssignedTo { get; set; }
        public string QuickFilter { get; set; }
        public bool CurrentSprintOnly { get; set; }
    }
}
