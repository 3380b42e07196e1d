/*
 * An MVC action result that writes the chart's string form to the response with a JSON content
 * type, so an action can return chart data directly.
 */
using System.Web.Mvc;

namespace Peak.Web.Controllers
{
    /// <summary>
    /// Sends a chart as its JSON data.
    /// </summary>
    public class ChartDataResult : ActionResult
    {
        private readonly OpenFlashChart.OpenFlashChart _chart;

        public ChartDataResult(OpenFlashChart.OpenFlashChart chart)
        {
            _chart = chart;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            context.HttpContext.Response.ContentType = "application/json";
            context.HttpContext.Response.Write(_chart.ToString());
        }
    }
}
