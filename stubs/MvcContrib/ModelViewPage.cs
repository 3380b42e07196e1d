// Stand-in for MvcContrib (MvcContrib.FluentHtml): ViewPage base class that is an IViewModelContainer.
using System.Web.Mvc;

namespace MvcContrib.FluentHtml
{
    /// <summary>A typed view page exposing its model and HtmlHelper through IViewModelContainer.</summary>
    public class ModelViewPage<T> : ViewPage<T>, IViewModelContainer<T> where T : class
    {
        public T ViewModel => Model;

        HtmlHelper IViewModelContainer<T>.Html => Html;
    }
}
