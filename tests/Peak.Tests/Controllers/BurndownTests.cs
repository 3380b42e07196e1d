/*
 * Runs SprintController.Burndown on a two-week sprint and checks the chart JSON it writes. The
 * x-axis has one label per working day, element 0 is the ideal line and element 1 is the recorded
 * remaining effort. Chart executes the result against an HttpContext whose response writes into a
 * StringWriter, then parses that text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Newtonsoft.Json.Linq;
using Peak.Core;
using Peak.Web.Controllers;
using Peak.Web.Controllers.Services;
using Xunit;

namespace Peak.Tests.Controllers
{
    /// <summary>
    /// SprintController.Burndown: labels and entries on working days only, and the ideal line.
    /// </summary>
    public class BurndownTests
    {
        /// <summary>
        /// The Id properties throw, so any read of them fails the test; only Project and Sprint
        /// carry data.
        /// </summary>
        private class Selection : ISessionService
        {
            public Project Project { get; set; }
            public Sprint Sprint { get; set; }
            public int ProjectId { get { throw new NotSupportedException(); } set { } }
            public int StoryId { get { throw new NotSupportedException(); } set { } }
            public int SprintId { get { throw new NotSupportedException(); } set { } }
            public Story Story { get; set; }
            public bool IsProjectSelected { get { return true; } }
            public IBackLink BackLink { get { return null; } }
            public User User { get { return null; } }
        }

        private static JObject Chart(Sprint sprint)
        {
            var project = new Project();
            project.Calendar.Holidays = new List<Holiday> { new Holiday { Start = new DateTime(2025, 12, 3), End = new DateTime(2025, 12, 3) } };
            var controller = new SprintController(new Selection { Project = project, Sprint = sprint }, null, null);
            var output = new StringWriter();
            var context = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(output)));
            controller.Burndown().ExecuteResult(new ControllerContext(context, new RouteData(), controller));
            return JObject.Parse(output.ToString());
        }

        private static Sprint SprintOfTwoWeeks()
        {
            // Monday 1 December 2025 to Sunday 14 December 2025; Wednesday 3 is a holiday.
            return new Sprint { Start = new DateTime(2025, 12, 1), End = new DateTime(2025, 12, 14) };
        }

        [Fact]
        public void ChartHasWorkingDayLabelsEntriesAndTheIdealLine()
        {
            var sprint = SprintOfTwoWeeks();
            sprint.Status = SprintStatus.InProgress;
            // Each pair is a day of December 2025 and its remaining hours.
            foreach (var entry in new[] { Tuple.Create(1, 10), Tuple.Create(2, 8), Tuple.Create(6, 7), Tuple.Create(8, 6) })
            {
                sprint.Burndown.Add(new SprintBacklogEntry { Date = new DateTime(2025, 12, entry.Item1), Effort = TimeSpan.FromHours(entry.Item2) });
            }

            var chart = Chart(sprint);

            // Weekends 6–7 and 13–14 and the holiday on the 3rd drop out, leaving nine labels.
            Assert.Equal(new[] { "1", "2", "4", "5", "8", "9", "10", "11", "12" }, chart["x_axis"]["labels"]["labels"].Select(f => (string)f));
            var ideal = chart["elements"][0]["values"];
            // The ideal line goes from the first entry's 10 hours at x 0 to 0 at x 8, the last of
            // the nine label positions.
            Assert.Equal(new[] { 0.0, 10.0, 8.0, 0.0 }, new[] { ideal[0]["x"], ideal[0]["y"], ideal[1]["x"], ideal[1]["y"] }.Select(f => (double)f));
            var remaining = chart["elements"][1]["values"];
            // The entry of Saturday the 6th is dropped, and those of the 1st, 2nd and 8th are
            // numbered 0, 1, 2 in order, not by label position.
            Assert.Equal(new[] { 10.0, 8.0, 6.0 }, remaining.Select(f => (double)f["y"]));
            Assert.Equal(new[] { 0, 1, 2 }, remaining.Select(f => (int)f["x"]));
        }

        [Fact]
        public void SprintInPlanningHasLabelsOnly()
        {
            var chart = Chart(SprintOfTwoWeeks());

            Assert.Equal(9, chart["x_axis"]["labels"]["labels"].Count());
            // A sprint still in planning gets its nine labels but no lines.
            Assert.Empty(chart["elements"]);
        }
    }
}
