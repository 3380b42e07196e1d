/*
 * Serves viewing, creating, editing, removing and self-assigning tasks within the project selected
 * in the session. Each action that takes an id loads the task and answers with a TaskNotExists
 * message box when it is missing or belongs to another project than the session's. The actions
 * marked [Transaction] change tasks. When the domain rejects a change, they add a model error,
 * roll back and show the form again. Otherwise they go back or redirect. New tasks are attached to
 * the session's current story rather than to a story named in the form.
 */
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using MvcContrib;
using Peak.Core;
using CommonServiceLocator;
using Peak.Core.DataInterfaces;
using Peak.Resources;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;
using SharpArch.Core.DomainModel;
using SharpArch.Web.NHibernate;

namespace Peak.Web.Controllers
{
    public class TaskController : BaseController
    {
       
        private readonly ITaskRepository _taskRepository;

    
        public TaskController(ISessionService sessionService, ITaskRepository taskRepository)
            :base(sessionService)
        {
         
            _taskRepository = taskRepository;
        }


        public ActionResult Index(int taskId)
        {
            Task task = _taskRepository.Get(taskId);

            // The project check means a task id from another project is answered the same way as
            // an unknown one.
            if(task == null || task.Project != _sessionService.Project)
            {
                return MessageBox(Messages.TaskNotExists);
            }


            // The category list offered on the form is the one for the task's own story.
            return View(new TaskModel(task, _taskRepository.GetCategories(task.Story.Id)));
        }

        public ActionResult New()
        {
            // The story comes from the session, so a current story has to be selected before this
            // form can be built.
            return View(new TaskModel(_taskRepository.GetCategories(_sessionService.StoryId)));
        }


        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation, so posted fields may contain
        /// markup.
        /// </summary>
        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult New(TaskModel task)
        {
            if (!task.IsValid())
            {
                return View(task);
            }

            Task item = new Task();
            // Creation time and author come from the server clock and the current thread
            // principal, never from the posted form.
            item.Created = System.DateTime.Now;
            item.CreatedBy = Thread.CurrentPrincipal.Identity.Name;
            task.UpdateNew(item, _sessionService.Project.Users);
            Story story = _sessionService.Story;

            // AddTask may refuse the task: a sprint in planning puts the error on Status, an
            // unestimated task puts it on RemainingEffort, and each case rolls back the
            // transaction opened by [Transaction] before showing the form again.
            try
            {
                story.AddTask(item);
            }
            catch (SprintPlaningException)
            {

               this.ModelState.AddModelError<TaskModel>(f=>f.Status, ValidationErrors.SprintIsInPlanningState);
               _taskRepository.DbContext.RollbackTransaction();
                return View(task);
            }
            catch(NotEstimatedException)
            {
                this.ModelState.AddModelError<TaskModel>(f => f.RemainingEffort, ValidationErrors.NotEstimated);
                _taskRepository.DbContext.RollbackTransaction();
                return View(task);
            }


            return Back();
        }

        public  ActionResult Edit(int taskId)
        {
            Task task = _taskRepository.Get(taskId);

            if (task == null || task.Project != _sessionService.Project)
            {
                return MessageBox(Messages.TaskNotExists);
            }


            return View(new TaskModel(task, _taskRepository.GetCategories(task.Story.Id)));
        }
        

        [ValidateInput(false)]
        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult Edit(TaskModel task)
        {
            if (!task.IsValid())
            {
                return View(task);
            }

            // The id arrives in the posted form, so ownership is checked again here rather than
            // trusted from the earlier GET.
            Task item = _taskRepository.Get(task.Id);

            if (item == null || item.Project != _sessionService.Project)
            {
                return MessageBox(Messages.TaskNotExists);
            }
           
            try
            {
                // Only SprintPlaningException is turned into a form error in this action.
                task.UpdateEdit(item, _sessionService.Project.Users);
            }
            catch (SprintPlaningException)
            {

                this.ModelState.AddModelError<TaskModel>(f => f.Status, ValidationErrors.SprintIsInPlanningState);
                _taskRepository.DbContext.RollbackTransaction();
                return View(task);
            }
            // Edits are saved explicitly, whereas New relies on story.AddTask to attach the new
            // task.
            _taskRepository.SaveOrUpdate(item);
            return Back();


        }


        [Transaction]
        public ActionResult Remove(int taskId)
        {
            Task task = _taskRepository.Get(taskId);

            if (task == null || task.Project != _sessionService.Project)
            {
                return MessageBox(Messages.TaskNotExists);
            }

            Story story = task.Story;
            // Removal goes through the owning story rather than the repository, and the action
            // then returns to the story page.
            story.RemoveTask(task);

            return this.RedirectToAction<StoryController>(f => f.Index(null, null));
        }

        [Transaction]
        public ActionResult RemoveMany(int[] ids)
        {
            // A post with no selected ids binds to null and just reloads the page.
            if (ids == null)
            {
                return RedirectToThis();
            }

            // The first bad id returns early and rolls back the tasks removed before it.
            foreach(int id in ids)
            {
               Task task = _taskRepository.Get(id);

                if (task == null || task.Project != _sessionService.Project)
                {
                    _taskRepository.DbContext.RollbackTransaction();
                    return MessageBox(Messages.TaskNotExists);
                }

                Story story = task.Story;
                story.RemoveTask(task);
            }

            return RedirectToThis();
        }

        [Transaction]
        public ActionResult AssignToMe(int taskId)
        {
            Task task = _taskRepository.Get(taskId);

            if (task == null || task.Project != _sessionService.Project)
            {
                return MessageBox(Messages.TaskNotExists);
            }

           // The assignee is the user found from the current request identity.
           task.AssignedTo = _sessionService.User;

           return RedirectToThis();

        }

        [Transaction]
        public ActionResult AssignToMeMany(int[] ids)
        {
            if (ids == null)
            {
                return RedirectToThis();
            }

            // Same early return and rollback as RemoveMany.
            foreach (int id in ids)
            {
                Task task = _taskRepository.Get(id);

                if (task == null || task.Project != _sessionService.Project)
                {
                    _taskRepository.DbContext.RollbackTransaction();
                    return MessageBox(Messages.TaskNotExists);
                }

                // Every task in the list gets the same session user; nothing is kept if any id
                // fails the check above.
                task.AssignedTo = _sessionService.User;
            }
            return RedirectToThis();
        }
    }
}
