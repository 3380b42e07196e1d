using System;

namespace Peak.Web.Controllers.Services
{
    /// <summary>
    /// The pages the user has seen, so that a form can return to the page before it.
    /// </summary>
    public interface IBackLink
    {
        void Push(Uri url);
        Uri Pop();
        void Reset();
        Uri CurrentUrl { get; }
    }
}
