/*
 * Checks the BackLink history used to leave a form. Push records pages, and a page pushed twice in
 * a row counts once. Pop gives the page before the current one and clears the current one. With
 * nothing earlier, Pop gives the site root.
 */
using System;
using Peak.Web.Controllers.Services;
using Xunit;

namespace Peak.Tests.Controllers
{
    /// <summary>
    /// Back() after a form returns to the page before it; RedirectToThis() to the page shown.
    /// </summary>
    public class BackLinkTests
    {
        /// <summary>
        /// Only PathAndQuery is compared, so the fixed host and port just make the Uri absolute.
        /// </summary>
        private static Uri Url(string path)
        {
            return new Uri(new Uri("http://127.0.0.1:8080"), path);
        }

        [Fact]
        public void PopReturnsThePageBeforeTheForm()
        {
            var backLink = new BackLink();
            backLink.Push(Url("/Story/Index"));
            backLink.Push(Url("/Task/New"));
            backLink.Push(Url("/Task/New"));
            Assert.Equal("/Task/New", backLink.CurrentUrl.PathAndQuery);

            Assert.Equal("/Story/Index", backLink.Pop().PathAndQuery);
            Assert.Null(backLink.CurrentUrl);
        }

        [Fact]
        public void PopWithNoPageBeforeGoesToTheRoot()
        {
            var backLink = new BackLink();
            backLink.Push(Url("/Projects/New"));

            Assert.Equal("/", backLink.Pop().PathAndQuery);

            backLink.Push(Url("/Dashboard/Index"));
            backLink.Reset();
            Assert.Null(backLink.CurrentUrl);
        }
    }
}
