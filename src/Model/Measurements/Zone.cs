using Microsoft.Azure.Cosmos.Spatial;

namespace Zaldetor.Model.Measurements
{
    /// <summary>
    /// A measured field area, its excluded parts and the grid cells it is split into.
    /// </summary>
    public class Zone
    {
        public Polygon Boundaries { get; set; }

        public List<Polygon> ExcludedArea { get; set; } = new();

        public List<Cell> Cells { get; set; } = new();

        public int CellNumber { get; set; }
    }
}
