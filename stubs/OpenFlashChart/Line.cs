// Stand-in for OpenFlashChart (OpenFlashChart): a line through the points.
namespace OpenFlashChart
{
    /// <summary>A line element ("line").</summary>
    public class Line : ChartElement
    {
        public Line()
            : base("line")
        {
        }
    }
}
