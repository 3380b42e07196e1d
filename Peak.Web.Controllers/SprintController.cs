/*
 * Handles the sprint screens for the project held in the session service: choosing the current
 * sprint, creating and editing sprints, adding and removing stories, and building burndown chart
 * data. Most actions act on _sessionService.Sprint, so Current or a sprint selection must set it
 * before Index, SelectStories, RemoveStories or Burndown are used. Posted edits run in a
 * transaction. That transaction is rolled back and the form redisplayed whenever the sprint update
 * throws or the sprint ends up invalid.
 */
using System;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using MvcContrib;
using OpenFlashChart;
using Peak.Core;
using Peak.Core.DataInterfaces;
using Peak.Resources;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Services;
using SharpArch.Core.PersistenceSupport;
using SharpArch.Web.NHibernate;

namespace Peak.Web.Controllers
{
    public class SprintController : BaseController
    {
        /// <summary>
        /// Chart height that scales the y-axis step in Burndown.
        /// </summary>
        public const int BurndownHeight = 200;
        private readonly ISprintRepository _sprintRepository;
        private readonly IStoryRepository _storyRepository;

        public SprintController(ISessionService sessionService, ISprintRepository sprintRepository, IStoryRepository storyRepository):base(sessionService)
        {
            _sprintRepository = sprintRepository;
            _storyRepository = storyRepository;
        }
        
        public ActionResult Current()
        {
            // With no current sprint, a message is returned instead of a redirect, and the session
            // sprint stays unchanged.
            var sprint = _sessionService.Project.CurrentSprint;
            if(sprint == null)
            {
                return MessageBox(Messages.NoCurrentSprint);
            }
            _sessionService.Sprint = sprint;
            return this.RedirectToAction(f => f.Index());
        }
        
        public ActionResult Index()
        {
            var sprint = _sessionService.Sprint;
            return View(sprint);
        }

        public ActionResult New()
        {
            // Creation is refused while the project has a current sprint. Otherwise the form
            // starts today and ends 15 days later.
            if (_sessionService.Project.CurrentSprint != null)
            {
                return MessageBox(ValidationErrors.OnlyOneOngoingSprint);
            }
            var model = new SprintModel
                            {
                                Start = DateTime.Today,
                                End = DateTime.Today.AddDays(15)
                            };
            return View(model);
        }

        /// <summary>
        /// An invalid model redisplays the form. A valid one is copied into a new Sprint, stamped
        /// with the current time and the thread principal's name, then added to the session
        /// project.
        /// </summary>
        [Transaction, AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult New(SprintModel sprint)
        {
            if (!sprint.IsValid())
            {
                return View(sprint);
            }

            var newSprint = new Sprint();
            sprint.Update(newSprint);
            newSprint.Created = DateTime.Now;
            newSprint.CreatedBy = Thread.CurrentPrincipal.Identity.Name;
            _sessionService.Project.AddSprint(newSprint);
            return Back();
        }

        public ActionResult Edit(int sprintId)
        {
            var sprint = _sprintRepository.Get(sprintId);
            return View(new SprintModel(sprint, _sessionService.Project));
        }
        
        [Transaction, AcceptVerbs(HttpVerbs.Post), ValidateInput(false)]
        public ActionResult Edit(SprintModel sprint)
        {
            // Update changes the loaded entity directly. Each failure below therefore rolls back
            // this action's transaction to discard what was already changed, and reports the error
            // against Status.
            var dbSprint = _sprintRepository.Get(sprint.Id);
            try
            {
                sprint.Update(dbSprint);
            }
            catch (OnlyOneOngoingSprintException)
            {
                _storyRepository.DbContext.RollbackTransaction();
                ModelState.AddModelError<SprintModel>(f => f.Status, ValidationErrors.OnlyOneOngoingSprint);
                return View(sprint);
            }
            catch (NotEstimatedException)
            {
                _storyRepository.DbContext.RollbackTransaction();
                ModelState.AddModelError<SprintModel>(f => f.Status, ValidationErrors.OneOrMoreStoryIsNotEstimated);
                return View(sprint);
            }
            catch (NotFinishedStoriesException)
            {
                _storyRepository.DbContext.RollbackTransaction();
                ModelState.AddModelError<SprintModel>(f => f.Status, ValidationErrors.NotFinishedStories);
                return View(sprint);
            }

            // The entity is validated again after the copy, and an invalid result is rolled back
            // instead of saved.
            if (!dbSprint.IsValid())
            {
                _sprintRepository.DbContext.RollbackTransaction();
                return View(sprint);
            }
            
            _sprintRepository.SaveOrUpdate(dbSprint);
            return Back();
        }

        public ActionResult SelectStories()
        {
            // Lists every not-done story not assigned to a sprint, sorted by ascending id. Because
            // PageSize is int.MaxValue, they all fall on one page.
            var filter = new StoryFilterModel {
                                            PageSize = int.MaxValue,
                                            SortDirection = SortDirection.Asc,
                                            SortOrder = StorySortOrder.Id,
                                            StatusDone = false,
                                            StatusInProgress = true,
                                            StatusToDo = true,
                                            StatusVerify = true,
                                            AssignedToSprint = false
                                        };
            var criteria = new StoryFilter();
            filter.Update(criteria, _sessionService.ProjectId);
            var stories = _storyRepository.GetPage(criteria);
            // Drops stories that compare equal to ones already in the session sprint, so they are
            // not offered again.
            stories.Results = stories.Results.Except(_sessionService.Sprint.Stories).ToArray();
            return View(new BacklogModel(){Filter = filter, Stories = stories});
        }

        [Transaction, AcceptVerbs(HttpVerbs.Post)]
        public ActionResult SelectStories(int[] ids)
        {
            var sprint = _sessionService.Sprint;
            // A null ids array is treated as empty. Ids already in the sprint are skipped, so a
            // story is never added twice.
            foreach (var id in ids ?? new int[0])
            {
                if (sprint.Stories.FirstOrDefault(f => f.Id == id) == null)
                {
                    sprint.AddStory(_storyRepository.Get(id));
                }
            }
            return this.RedirectToAction(f => f.Index());
        }
        
        public ActionResult Burndown()
        {
            var graph = new OpenFlashChart.OpenFlashChart();
            graph.Title = new Title("Burndown");
            graph.Bgcolor = "#E7E9DC";
            graph.X_Axis.GridColour = "BBBEAB";
            graph.Y_Axis.GridColour = "BBBEAB";
            graph.X_Axis.Colour = graph.Y_Axis.Colour = "172028";
            graph.X_Axis.Offset = false;
            var project = _sessionService.Project;
            var labels = new System.Collections.Generic.List<string>();
            // X-axis labels run from the first burndown entry's date (or the sprint start when
            // there are no entries) to the sprint end. There is one day-of-month label per working
            // day of the project calendar.
            var d = _sessionService.Sprint.Start;
            if (_sessionService.Sprint.Burndown.Count > 0)
            {
                d = _sessionService.Sprint.Burndown[0].Date;
            }
            while (d <= _sessionService.Sprint.End.Date)
            {
                if(project.Calendar.IsWorkingDay(d))
                {
                    labels.Add(d.Day.ToString());
                }
                d = d.AddDays(1);
            }
            graph.X_Axis.SetLabels(labels);
            graph.X_Axis.SetRange(0, labels.Count - 1);
            // A sprint in planning, or one with no burndown entries, gets only the labelled axes
            // with no lines.
            if (_sessionService.Sprint.Status == SprintStatus.Planning || _sessionService.Sprint.Burndown.Count == 0)
            {
                return new ChartDataResult(graph); 
            }

            var values = new System.Collections.Generic.List<ScatterValue>();
            double max = 0;
            int index = 0;
            // Entries on non-working days are skipped, so x indices count consecutive working days
            // and line up with the labels. max keeps the largest remaining effort in hours.
            foreach (var backlogEntry in _sessionService.Sprint.Burndown)
            {
                if (project.Calendar.IsWorkingDay(backlogEntry.Date))
                {
                    if (backlogEntry.Effort.TotalHours > max)
                    {
                        max = backlogEntry.Effort.TotalHours;
                    }
                    values.Add(new ScatterValue(index, backlogEntry.Effort.TotalHours));
                    index++;
                }
            }
            // The ideal line runs from the first entry's effort at x 0 to zero on the last label.
            // For example, 80 hours over 10 working days goes from (0, 80) to (9, 0).
            var idealValues = new System.Collections.Generic.List<ScatterValue>
                                  {
                                      new ScatterValue(0, _sessionService.Sprint.Burndown[0].Effort.TotalHours),
                                      new ScatterValue(labels.Count - 1, 0)
                                  };
            

            var idealBurndownLine = new LineScatter {Colour = "#FF0000", Text = Labels.IdealBurndown, DotSize = 0};
            idealBurndownLine.Values = idealValues;
            graph.AddElement(idealBurndownLine);
            
            var burndown = new Line();
            burndown.Values = values;
            burndown.Colour = "525660";
            burndown.Text = Labels.HoursRemaining;
            burndown.DotSize = 5;
            
            graph.AddElement(burndown);
            // The step is max scaled by 30/BurndownHeight and truncated: with max 120 hours, the
            // step is (int)(3600 / 200) = 18.
            graph.Y_Axis.SetRange(0, max, (int)(30 * max / BurndownHeight));
            return new ChartDataResult(graph);
        }

        [Transaction, AcceptVerbs(HttpVerbs.Post)]
        public ActionResult RemoveStories(int[] ids)
        {
            // A null ids array is treated as empty. Each id is loaded and passed to the sprint's
            // RemoveStory.
            var sprint = _sessionService.Sprint;
            foreach (var id in ids ?? new int[0])
            {
                sprint.RemoveStory(_storyRepository.Get(id));
            }
            return this.RedirectToAction(f => f.Index());
        }
    }
}
