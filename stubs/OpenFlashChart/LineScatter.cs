// Stand-in for OpenFlashChart (OpenFlashChart): a line through x/y scatter points.
namespace OpenFlashChart
{
    /// <summary>A scatter line element ("scatter_line").</summary>
    public class LineScatter : ChartElement
    {
        public LineScatter()
            : base("scatter_line")
        {
        }
    }
}
