// Stand-in for the Geo package (Geo, Geo.Geometries), which no registry serves here: only the
// members this project calls. GetArea computes the area of the ring on a spherical earth.
namespace Geo
{
    /// <summary>
    /// A point in degrees.
    /// </summary>
    public class Coordinate
    {
        public Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    /// <summary>
    /// A measured value in SI units.
    /// </summary>
    public class Area
    {
        public Area(double siValue)
        {
            SiValue = siValue;
        }

        public double SiValue { get; }
    }
}

namespace Geo.Geometries
{
    /// <summary>
    /// A polygon given by its closed outer ring.
    /// </summary>
    public class Polygon
    {
        private const double EarthRadius = 6378137.0;

        private readonly List<Coordinate> ring;

        public Polygon(IEnumerable<Coordinate> coordinates)
        {
            ring = coordinates.ToList();
        }

        /// <summary>
        /// Signed area in square metres of the ring on a sphere of the earth's equatorial radius;
        /// the sign follows the winding order.
        /// </summary>
        public Area GetArea()
        {
            var sum = 0.0;
            for (var i = 0; i < ring.Count - 1; i++)
            {
                var a = ring[i];
                var b = ring[i + 1];
                sum += ToRadians(b.Longitude - a.Longitude)
                    * (2 + Math.Sin(ToRadians(a.Latitude)) + Math.Sin(ToRadians(b.Latitude)));
            }

            return new Area(sum * EarthRadius * EarthRadius / 2);
        }

        private static double ToRadians(double degrees) => degrees * Math.PI / 180;
    }
}
