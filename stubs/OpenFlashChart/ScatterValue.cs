// Stand-in for OpenFlashChart (OpenFlashChart): one x/y point.
using Newtonsoft.Json;

namespace OpenFlashChart
{
    /// <summary>A point with an integer x and a numeric y.</summary>
    public class ScatterValue
    {
        public ScatterValue(int x, double y)
        {
            X = x;
            Y = y;
        }

        [JsonProperty("x")]
        public int X { get; set; }

        [JsonProperty("y")]
        public double Y { get; set; }
    }
}
