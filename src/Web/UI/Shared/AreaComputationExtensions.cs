/*
 * Computes polygon areas in square meters from map or topology coordinates by converting them to
 * Geo coordinates and building a Geo polygon, and converts square meters to acres.
 */
using Geo.Geometries;
using GoogleMapsComponents.Maps;
using System;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared
{
    public static class AreaComputationExtensions
    {
        public static double SquareMeters(this List<LatLngLiteral> coordinates)
        {
            // Only this map overload rounds, to two decimals away from zero (1234.5678 becomes
            // 1234.57); the topology overload returns the unrounded value.
            return Math.Round(coordinates.ToGeoCoordinates().SquareMeters(), 2, MidpointRounding.AwayFromZero);
        }

        public static double SquareMeters(this NetTopologySuite.Geometries.Coordinate[] coordinates) =>
            coordinates.ToGeoCoordinates().SquareMeters();

        public static double ToAcres(this double squareMeters)
        {
            return squareMeters * 0.000247105381;
        }

        private static double SquareMeters(this List<Geo.Coordinate> coordinates)
        {
            var polygon = new Polygon(coordinates);
            
            var area = polygon.GetArea();
            
            return Math.Abs(area.SiValue);
        }
    }
}
