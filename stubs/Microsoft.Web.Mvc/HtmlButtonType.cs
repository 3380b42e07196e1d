// Stand-in for ASP.NET MVC Futures (Microsoft.Web.Mvc): the type attribute of an HTML button.
namespace Microsoft.Web.Mvc
{
    /// <summary>Button type; rendered in lower case.</summary>
    public enum HtmlButtonType
    {
        Button,
        Reset,
        Submit
    }
}
