/*
 * Builds the dashboard page by turning one DashboardFilterModel into a task filter and a bug
 * filter, fetching one page of each from its repository, then merging both result lists into a
 * single DashboardModel that is sorted before rendering. Both filters are scoped to the session's
 * current project and, when asked, to its current sprint.
 */
using System.Web.Mvc;
using Peak.Core;
using Peak.Core.DataInterfaces;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;

namespace Peak.Web.Controllers
{
    public class DashboardController : BaseController
    {
        private readonly ITaskRepository _taskRepository;
        private readonly IBugRepository _bugRepository;
  
        public DashboardController(ISessionService sessionService, ITaskRepository taskRepository, IBugRepository bugRepository)
            :base(sessionService)
        {
            _taskRepository = taskRepository;
            _bugRepository = bugRepository;
        }

        /// <summary>
        /// Both repository queries run before the back link is reset and the model is built;
        /// AddBugs and AddTasks both happen before Sort, so Sort sees the combined list.
        /// </summary>
        public ActionResult Index(DashboardFilterModel filter)
        {
            var tasks = _taskRepository.GetPage(CreateTaskFilter(filter));
            var bugs = _bugRepository.GetPage(CreateBugFilter(filter));

            _sessionService.BackLink.Reset();
            DashboardModel dashboard = new DashboardModel(filter);
            dashboard.AddBugs(bugs.Results);
            dashboard.AddTasks(tasks.Results);

            dashboard.Sort();
            

            return View(dashboard);
           
        }


        private BugFilter CreateBugFilter(DashboardFilterModel filter)
        {
            BugFilter bugFilter = new BugFilter();

            if (filter.StatusToDo)
            {
                bugFilter.Status = bugFilter.Status | FilterBugStatus.ToDo;
            }

            if (filter.StatusInProgress)
            {
                bugFilter.Status = bugFilter.Status | FilterBugStatus.InProgress;
            }

            if (filter.StatusReadyForTest)
            {
                bugFilter.Status = bugFilter.Status | FilterBugStatus.ReadyForTest;
            }

            if (filter.StatusDone)
            {
                bugFilter.Status = bugFilter.Status | FilterBugStatus.Done;
            }

            bugFilter.AssignedTo = filter.AssignedTo;
            bugFilter.QuickFilter = filter.QuickFilter;
            // The project always comes from the session, not from the request, so the query is
            // limited to the current project.
            bugFilter.ProjectId = _sessionService.ProjectId;
            // If only the current sprint is wanted but the project has no current sprint, SprintId
            // is left at its default and the sprint choice has no effect.
            if (filter.CurrentSprintOnly)
            {
                if (_sessionService.Project.CurrentSprint != null)
                {
                    bugFilter.SprintId = _sessionService.Project.CurrentSprint.Id;
                }
            }


            return bugFilter;

        }

        /// <summary>
        /// Mirrors CreateBugFilter, except that FilterTaskStatus has no ReadyForTest case here, so
        /// the Ready For Test box narrows only the bugs.
        /// </summary>
        private TaskFilter CreateTaskFilter(DashboardFilterModel filter)
        {
            TaskFilter taskFilter = new TaskFilter();

            if (filter.StatusToDo)
            {
                taskFilter.Status = taskFilter.Status | FilterTaskStatus.ToDo;
            }

            if (filter.StatusInProgress)
            {
                taskFilter.Status = taskFilter.Status | FilterTaskStatus.InProgress;
            }

           

            if (filter.StatusDone)
            {
                taskFilter.Status = taskFilter.Status | FilterTaskStatus.Done;
            }

            taskFilter.AssignedTo = filter.AssignedTo;
            taskFilter.QuickFilter = filter.QuickFilter;
            taskFilter.ProjectId = _sessionService.ProjectId;
            if (filter.CurrentSprintOnly)
            {
                if (_sessionService.Project.CurrentSprint != null)
                {
                    taskFilter.SprintId = _sessionService.Project.CurrentSprint.Id;
                }
            }


            return taskFilter;

        }
    }
}
