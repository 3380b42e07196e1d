// Stand-in for OpenFlashChart (OpenFlashChart): the chart title.
using Newtonsoft.Json;

namespace OpenFlashChart
{
    /// <summary>The chart's title text.</summary>
    public class Title
    {
        public Title(string text)
        {
            Text = text;
        }

        [JsonProperty("text")]
        public string Text { get; set; }
    }
}
