/*
 * Carries a story filter and one page of stories for a backlog view, and builds page-size choices
 * for a drop-down from the filter's current size.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Peak.Core;

namespace Peak.Web.Controllers.Models
{
    public class BacklogModel
    {
        public StoryFilterModel Filter { get; set; }

        public Page<Story> Stories { get; set; }


        /// <summary>
        /// Offers the fixed sizes 10, 20, 50 and 100. Filter must be set first. If PageSize is none
        /// of these, no item is marked selected.
        /// </summary>
        public IEnumerable<SelectListItem> GetPageSizeValues()
        {
            var values = new List<SelectListItem>();
            values.Add(new SelectListItem { Selected = Filter.PageSize == 10, Text = "10", Value = "10" });
            values.Add(new SelectListItem { Selected = Filter.PageSize == 20, Text = "20", Value = "20" });
            values.Add(new SelectListItem { Selected = Filter.PageSize == 50, Text = "50", Value = "50" });
            values.Add(new SelectListItem { Selected = Filter.PageSize == 100, Text = "100", Value = "100" });
            return values;
        }
    }
}
