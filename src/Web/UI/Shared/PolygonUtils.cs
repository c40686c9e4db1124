/*
 * Converts polygons between the coordinate types used here: topology polygons from model
 * coordinates, Cosmos spatial polygons from Google map points, and back from a Cosmos polygon's
 * first ring. It also builds a Cosmos polygon from nested coordinate arrays. Cosmos Position takes
 * longitude first, so each conversion swaps the order where needed.
 */
using System.Collections.Generic;
using System.Linq;

using Zaldetor.Model.Misc;

using GoogleMapsComponents.Maps;

using Microsoft.Azure.Cosmos.Spatial;

using Polygon = Microsoft.Azure.Cosmos.Spatial.Polygon;
using Position = Microsoft.Azure.Cosmos.Spatial.Position;

namespace Zaldetor.Web.UI.Shared
{
    public static class PolygonUtils
    {
        /// <summary>
        /// Puts latitude in X and longitude in Y. The array is one slot longer so that the first
        /// coordinate can be repeated to close the ring. Example: three coordinates give four
        /// positions. An empty list makes First throw, and LinearRing rejects fewer than three
        /// inputs.
        /// </summary>
        public static NetTopologySuite.Geometries.Polygon ToTopologyPolygon(this List<Coordinate> coordinates)
        {
            var topologyCoordinates = new NetTopologySuite.Geometries.Coordinate[coordinates.Count + 1];

            for (var i = 0; i < topologyCoordinates.Length - 1; i++)
            {
                topologyCoordinates[i] = new NetTopologySuite.Geometries.Coordinate(coordinates[i].Latitude, coordinates[i].Longitude);
            }

            topologyCoordinates[topologyCoordinates.Length - 1] = new NetTopologySuite.Geometries.Coordinate(coordinates.First().Latitude, coordinates.First().Longitude);

            return new NetTopologySuite.Geometries.Polygon(new NetTopologySuite.Geometries.LinearRing(topologyCoordinates));
        }

        /// <summary>
        /// Position takes longitude then latitude, so Lng is passed first.
        /// </summary>
        public static Polygon ToAzurePolygon(this List<LatLngLiteral> coordinates)
        {
            return new Polygon(coordinates.ConvertAll(c => new Position(c.Lng, c.Lat)));
        }

        /// <summary>
        /// Only the first ring is read, so any further rings (holes) are dropped. A null polygon,
        /// or null or empty rings, gives an empty list.
        /// </summary>
        public static List<LatLngLiteral> ToGoogleCoordinates(this Polygon polygon)
        {
            if (polygon == null || polygon.Rings == null || polygon.Rings.Count == 0) return new List<LatLngLiteral>();

            return polygon.Rings.First().Positions.ToList().ConvertAll(p => new LatLngLiteral(p.Latitude, p.Longitude));
        }

        /// <summary>
        /// Flattens every ring into one position list, with p[0] used as longitude and p[1] as
        /// latitude. Input that is null, empty or holds no points returns null.
        /// </summary>
        public static Polygon MapToPolygon(double[][][] coordinates)
        {
            var points = new List<Position>();

            if (coordinates == null || !coordinates.Any())
            {
                return null;
            }
            foreach (var ring in coordinates)
            {
                foreach (var p in ring)
                {

                    // Each point array needs at least two entries; any entries after the second
                    // are ignored.
                    var position = new Position(p[0], p[1]);

                    points.Add(position);
                }
            }

            // This catches input whose rings are all empty, which passes the Any check above.
            if (points.Count == 0)
            {
                return null;
            }

            return new Polygon(points);
        }
    }
}
