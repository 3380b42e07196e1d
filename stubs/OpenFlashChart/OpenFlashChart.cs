// Stand-in for OpenFlashChart (OpenFlashChart): an Open Flash Chart 2 chart serialised to JSON.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace OpenFlashChart
{
    /// <summary>A chart: title, background, two axes and its elements; ToString gives the JSON.</summary>
    public class OpenFlashChart
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };

        [JsonProperty("title", Order = 1)]
        public Title Title { get; set; }

        [JsonProperty("bg_colour", Order = 2)]
        public string Bgcolor { get; set; }

        [JsonProperty("x_axis", Order = 3)]
        public XAxis X_Axis { get; } = new XAxis();

        [JsonProperty("y_axis", Order = 4)]
        public YAxis Y_Axis { get; } = new YAxis();

        [JsonProperty("elements", Order = 5)]
        private List<ChartElement> Elements { get; } = new List<ChartElement>();

        public void AddElement(ChartElement element)
        {
            Elements.Add(element);
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Settings);
        }
    }
}
