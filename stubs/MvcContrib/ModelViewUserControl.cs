// Stand-in for MvcContrib (MvcContrib.FluentHtml): ViewUserControl base class that is an IViewModelContainer.
using System.Web.Mvc;

namespace MvcContrib.FluentHtml
{
    /// <summary>A typed partial view exposing its model and HtmlHelper through IViewModelContainer.</summary>
    public class ModelViewUserControl<T> : ViewUserControl<T>, IViewModelContainer<T> where T : class
    {
        public T ViewModel => Model;

        HtmlHelper IViewModelContainer<T>.Html => Html;
    }
}
