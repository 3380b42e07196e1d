// Stand-in for OpenFlashChart (OpenFlashChart): the horizontal axis with labels and an integer range.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace OpenFlashChart
{
    /// <summary>Horizontal axis: offset, labels and range.</summary>
    public class XAxis : Axis
    {
        [JsonProperty("offset", Order = 3)]
        public bool? Offset { get; set; }

        [JsonProperty("labels", Order = 4)]
        private object Labels { get; set; }

        [JsonProperty("min", Order = 5)]
        private int? Min { get; set; }

        [JsonProperty("max", Order = 6)]
        private int? Max { get; set; }

        public void SetLabels(IList<string> labels)
        {
            Labels = new { labels = labels };
        }

        public void SetRange(int min, int max)
        {
            Min = min;
            Max = max;
        }
    }
}
