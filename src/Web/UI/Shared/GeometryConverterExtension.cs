/*
 * Converts between map, model, Geo and NetTopologySuite coordinate types, and builds
 * NetTopologySuite polygons from model coordinates. Topology X always carries latitude and Y
 * longitude, both when building and when reading back, so round trips keep the pairing. ToCell
 * ties the pieces together: it reads a polygon's shell back into model coordinates and totals its
 * area through the square-meter extensions, which call ToGeoCoordinates.
 */
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Misc;
using Geo;
using GoogleMapsComponents.Maps;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Valid;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared
{
    public static class GeometryConverterExtension
    {
        public static List<Geo.Coordinate> ToGeoCoordinates(this List<GoogleMapsComponents.Maps.LatLngLiteral> coordinates)
        {
            List<Geo.Coordinate> geoCoordinates = new();
            for (int i = 0; i < coordinates.Count; i++)
            {
                geoCoordinates.Add( 
                    new Geo.Coordinate(coordinates[i].Lat, coordinates[i].Lng));
            }
            // Repeats the first point so the ring ends where it starts: [A, B, C] becomes [A, B,
            // C, A]. An empty list throws ArgumentOutOfRangeException here.
            geoCoordinates.Add(new Geo.Coordinate(coordinates[0].Lat, coordinates[0].Lng));

            return geoCoordinates;
        }
        /// <summary>
        /// Adds no closing point, unlike the map overload: NetTopologySuite ring coordinates, as
        /// ToCell passes them in, already end with their first point.
        /// </summary>
        public static List<Geo.Coordinate> ToGeoCoordinates(this NetTopologySuite.Geometries.Coordinate[] coordinates)
        {
            List<Geo.Coordinate> geoCoordinates = new();
            for (int i = 0; i < coordinates.Length; i++)
            {
                geoCoordinates.Add(
                    new Geo.Coordinate(coordinates[i].X, coordinates[i].Y));
            }

            return geoCoordinates;
        }

        public static List<GoogleMapsComponents.Maps.LatLngLiteral> ToMapsCoordinates(this List<Zaldetor.Model.Misc.Coordinate> coordinates)
        {
            List<GoogleMapsComponents.Maps.LatLngLiteral> mapsCoordinates = new();

            foreach (Zaldetor.Model.Misc.Coordinate c in coordinates)
            {
                mapsCoordinates.Add(new GoogleMapsComponents.Maps.LatLngLiteral { Lat = c.Latitude, Lng = c.Longitude });
            }

            return mapsCoordinates;
        }

        public static string IsSelfIntersecting(this NetTopologySuite.Geometries.Polygon polygon)
        {
            var validator = new IsValidOp(polygon);

            // Returns an empty string when the polygon is valid and otherwise the validator's
            // error text, which covers any invalidity IsValidOp finds, not only self-intersection.
            return validator.IsValid ? string.Empty : validator.ValidationError.ToString();
        }

        public static NetTopologySuite.Geometries.Polygon ToTopologyPolygon(this List<Zaldetor.Model.Misc.Coordinate> coordinates)
        {
            // One extra slot holds a copy of the first point, because a LinearRing must be closed;
            // three input points give an array of four. An empty list throws at coordinates[0].
            var topologyCoordinates = new NetTopologySuite.Geometries.Coordinate[coordinates.Count + 1];
            for (int i = 0; i < coordinates.Count; i++)
            {
                topologyCoordinates[i] = new NetTopologySuite.Geometries.Coordinate
                {
                    X = coordinates[i].Latitude, Y = coordinates[i].Longitude
                };
            }

            topologyCoordinates[coordinates.Count] = new NetTopologySuite.Geometries.Coordinate
            {
                X = coordinates[0].Latitude, Y = coordinates[0].Longitude
            };

            return new NetTopologySuite.Geometries.Polygon(new LinearRing(topologyCoordinates));
        }

        /// <summary>
        /// Boundaries is the outer ring. Net area is the outer ring's area minus the polygon's holes
        /// and each excluded polygon that lies wholly inside the cell; exclusions that only partly
        /// overlap are not subtracted, and overlapping exclusions are subtracted twice.
        /// </summary>
        public static Cell ToCell(this NetTopologySuite.Geometries.Polygon polygon, List<NetTopologySuite.Geometries.Polygon> excludedPolygons)
        {
            List<Zaldetor.Model.Misc.Coordinate> cellCoordinates = new();
            foreach (var shellCoordinate in polygon.Shell.Coordinates)
            {
                // The shell's coordinates already include the closing point, so the boundary list
                // ends with a repeat of its first point; X maps back to latitude as in
                // ToTopologyPolygon.
                cellCoordinates.Add(new Zaldetor.Model.Misc.Coordinate{ Latitude = shellCoordinate.X, Longitude = shellCoordinate.Y });
            }
            var area = polygon.Shell.Coordinates.SquareMeters();

            foreach (var hole in polygon.Holes)
            {
                area -= hole.Coordinates.SquareMeters();
            }

            foreach (var excludedPolygon in excludedPolygons)
            {
                // Contains needs the exclusion inside the polygon's interior, so an exclusion
                // lying entirely within a hole is not contained and is not subtracted on top of
                // that hole.
                if (polygon.Contains(excludedPolygon))
                {
                    area -= excludedPolygon.Coordinates.SquareMeters();
                }
            }

            return new Cell
            {
                Boundaries = PolygonUtils.ToAzurePolygon(cellCoordinates.ConvertAll(c => new LatLngLiteral { Lat = c.Latitude, Lng = c.Longitude })),
                ComputedArea = area
            };
        }
    }
}
