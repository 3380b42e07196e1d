// Stand-in for OpenFlashChart (OpenFlashChart): the vertical axis with a range and steps.
using Newtonsoft.Json;

namespace OpenFlashChart
{
    /// <summary>Vertical axis: range and step.</summary>
    public class YAxis : Axis
    {
        [JsonProperty("min", Order = 3)]
        private double? Min { get; set; }

        [JsonProperty("max", Order = 4)]
        private double? Max { get; set; }

        [JsonProperty("steps", Order = 5)]
        private int? Steps { get; set; }

        public void SetRange(double min, double max, int step)
        {
            Min = min;
            Max = max;
            Steps = step;
        }
    }
}
