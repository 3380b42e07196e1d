/*
 * Renders a pager of anchor links for a controller action. The page query value is zero-based and
 * the numbers shown to the user are one-based. Page links are grouped into windows of
 * currentPageSize links, with Previous, Next and '...' jump links around the window. The current
 * page appears as bare text instead of a link.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;
using Microsoft.Web.Mvc;
using MvcContrib;

namespace Peak.Web.Controllers.Models
{
    public static class HtmlPagerExtension
    {
        public static string Pager<T>(this HtmlHelper helper, int currentPage, int currentPageSize, int totalRecords, Expression<Action<T>> action) where T : Controller
        {
            string format = "<a href=\"{0}?page={1}\">{2}</a>";
            var sb = new StringBuilder();
            var url = LinkExtensions.BuildUrlFromExpression(helper, action);
            // Rounds currentPage down to the start of its window, so page 12 with size 10 gives
            // 10. A size of 0 makes the modulus throw DivideByZeroException.
            var firstPage = currentPage % currentPageSize == 0 ? currentPage : currentPage - (currentPage % currentPageSize);
            if (currentPage > 0)
            {
                sb.AppendLine(string.Format(format, url, currentPage - 1, "Previous"));
            }
            if (currentPage - currentPageSize >= 0)
            {
                sb.AppendLine(string.Format(format, url, currentPage - currentPageSize + 1, "..."));
            }
            // The page count is totalRecords divided by currentPageSize, rounded up. For example,
            // 250 records at size 10 gives 25 pages, so for page 12 this loop emits pages 10 to
            // 19, labelled 11 to 20.
            for (int i = firstPage; i < Math.Ceiling(totalRecords / (double)currentPageSize) && i < firstPage + currentPageSize; i++)
            {
                if (i == currentPage)
                {
                    sb.AppendLine((i + 1).ToString());
                }
                else
                {
                    sb.AppendLine(string.Format(format, url, i, i + 1));
                }
            }
            // With the same numbers, 12 + 10 = 22 is at most 24, so a forward '...' links to page
            // 22. The backward '...' above linked to 12 - 10 + 1 = 3.
            if (currentPage + currentPageSize <= Math.Ceiling(totalRecords / (double)currentPageSize) - 1)
            {
                sb.AppendLine(string.Format(format, url, currentPage + currentPageSize, "..."));
            }
            if (currentPage < Math.Ceiling(totalRecords / (double)currentPageSize) - 1)
            {
                sb.AppendLine(string.Format(format, url, currentPage + 1, "Next"));
            }
            return sb.ToString();
        }
    }
}
