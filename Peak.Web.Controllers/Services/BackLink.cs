using System;
using System.Collections.Generic;

namespace Peak.Web.Controllers.Services
{
    /// <summary>
    /// A stack of shown pages; the page on top is the one shown now.
    /// </summary>
    [Serializable]
    public class BackLink : IBackLink
    {
        private readonly List<Uri> _urls = new List<Uri>();

        /// <summary>
        /// Showing the same page again (a form posted back with errors) does not add it twice.
        /// </summary>
        public void Push(Uri url)
        {
            if (CurrentUrl == null || CurrentUrl.AbsolutePath != url.AbsolutePath)
            {
                _urls.Add(url);
            }
        }

        /// <summary>
        /// Drops the page shown now and returns the page before it, which is pushed again when it
        /// is shown; with no page before it, the site's root.
        /// </summary>
        public Uri Pop()
        {
            var current = CurrentUrl;
            if (current != null)
            {
                _urls.RemoveAt(_urls.Count - 1);
            }
            var previous = CurrentUrl;
            if (previous == null)
            {
                return current == null ? new Uri("http://localhost/") : new Uri(current, "/");
            }
            _urls.RemoveAt(_urls.Count - 1);
            return previous;
        }

        public void Reset()
        {
            _urls.Clear();
        }

        public Uri CurrentUrl
        {
            get { return _urls.Count == 0 ? null : _urls[_urls.Count - 1]; }
        }
    }
}
