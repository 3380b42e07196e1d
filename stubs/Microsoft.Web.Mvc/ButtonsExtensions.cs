// Stand-in for ASP.NET MVC Futures (Microsoft.Web.Mvc): renders an HTML button element.
using System.Web.Mvc;
using System.Web.Routing;

namespace Microsoft.Web.Mvc
{
    /// <summary>Renders &lt;button&gt; elements.</summary>
    public static class ButtonsExtensions
    {
        public static MvcHtmlString Button(this HtmlHelper helper, string name, string buttonText, HtmlButtonType buttonType, string onClickMethod, object htmlAttributes)
        {
            var tag = new TagBuilder("button");
            tag.SetInnerText(buttonText);
            tag.MergeAttributes(new RouteValueDictionary(htmlAttributes));
            tag.MergeAttribute("name", name, true);
            tag.GenerateId(name);
            tag.MergeAttribute("type", buttonType.ToString().ToLowerInvariant(), true);
            if (onClickMethod != null)
            {
                tag.MergeAttribute("onclick", onClickMethod, true);
            }
            return MvcHtmlString.Create(tag.ToString(TagRenderMode.Normal));
        }
    }
}
