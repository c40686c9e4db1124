using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Model.Measurements
{
    /// <summary>
    /// One grid cell of a zone with its area in square meters, less the exclusions it holds.
    /// </summary>
    public class Cell
    {
        public Polygon Boundaries { get; set; }

        public double ComputedArea { get; set; }
    }
}
