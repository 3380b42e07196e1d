// Stand-in for OpenFlashChart (OpenFlashChart): shared base of the chart's plotted elements.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace OpenFlashChart
{
    /// <summary>A plotted series: type, colour, legend text, dot size and points.</summary>
    public abstract class ChartElement
    {
        protected ChartElement(string type)
        {
            Type = type;
        }

        [JsonProperty("type", Order = 1)]
        private string Type { get; }

        [JsonProperty("colour", Order = 2)]
        public string Colour { get; set; }

        [JsonProperty("text", Order = 3)]
        public string Text { get; set; }

        [JsonProperty("dot-size", Order = 4)]
        public int? DotSize { get; set; }

        [JsonProperty("values", Order = 5)]
        public IList<ScatterValue> Values { get; set; }
    }
}
