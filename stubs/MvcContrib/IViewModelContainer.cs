// Stand-in for MvcContrib (MvcContrib.FluentHtml): a view that holds a view model and an HtmlHelper.
using System.Web.Mvc;

namespace MvcContrib.FluentHtml
{
    /// <summary>Gives access to a view's model and HtmlHelper.</summary>
    public interface IViewModelContainer<T> where T : class
    {
        T ViewModel { get; }
        HtmlHelper Html { get; }
    }
}
