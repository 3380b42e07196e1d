// Stand-in for OpenFlashChart (OpenFlashChart): colours shared by both chart axes.
using Newtonsoft.Json;

namespace OpenFlashChart
{
    /// <summary>Axis line and grid colours.</summary>
    public abstract class Axis
    {
        [JsonProperty("colour", Order = 1)]
        public string Colour { get; set; }

        [JsonProperty("grid-colour", Order = 2)]
        public string GridColour { get; set; }
    }
}
