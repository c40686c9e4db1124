using System.Collections.Generic;

using Zaldetor.Model.Measurements;
using Zaldetor.Model.Misc;

using GoogleMapsComponents.Maps;

using NetTopologySuite.Geometries;

using Coordinate = Zaldetor.Model.Misc.Coordinate;
using Geometry = NetTopologySuite.Geometries.Geometry;
using Polygon = NetTopologySuite.Geometries.Polygon;


namespace Zaldetor.Web.UI.Shared
{
    public class GridPolygonSplit
    {
        /// <summary>
        /// Divides the zone's bounding box into xSide by ySide equal cells, clips them to the zone
        /// boundary and the excluded areas, then merges cells under minAcres into the neighbour
        /// they share the longest edge with. The result replaces zone.Cells and zone.CellNumber.
        /// </summary>
        public static void Split(Zone zone, int xSide, int ySide, double minAcres)
        {
            var coordinates = PolygonUtils.ToGoogleCoordinates(zone.Boundaries);
            var polygon = GeometryConverterExtension.ToTopologyPolygon(coordinates.ConvertAll(c => new Coordinate { Latitude = c.Lat, Longitude = c.Lng }));
            var excludedPolygons = zone.ExcludedArea.ConvertAll(x => GeometryConverterExtension.ToTopologyPolygon(PolygonUtils.ToGoogleCoordinates(x).ConvertAll(c => 
                    new Coordinate { Latitude = c.Lat, Longitude = c.Lng })));

            var envelope = (Polygon)polygon.Envelope;
            // Coordinates[0] and [2] of the envelope ring are opposite corners, so each step is
            // the box width or height divided by the cell count. For example, a box 0.01 wide
            // split 4 ways gives a step of 0.0025.
            var stepX = (envelope.Coordinates[2].X - envelope.Coordinates[0].X) / xSide;
            var stepY = (envelope.Coordinates[2].Y - envelope.Coordinates[0].Y) / ySide;

            var startX = envelope.Coordinates[0].X;
            var startY = envelope.Coordinates[0].Y;
            // Cells are stored column by column, with j varying fastest, so cell (i, j) is at
            // index i * ySide + j.
            var polygons = new Polygon[xSide * ySide];

            var index = 0;
            for (var i = 0; i < xSide; i++)
            {
                // Each column starts again at the bottom of the box.
                startY = envelope.Coordinates[0].Y;

                for (var j = 0; j < ySide; j++)
                {
                    var coordinatesPart = new[]
                    {
                        new NetTopologySuite.Geometries.Coordinate(startX, startY),
                        new NetTopologySuite.Geometries.Coordinate(startX + stepX, startY),
                        new NetTopologySuite.Geometries.Coordinate(startX + stepX, startY + stepY),
                        new NetTopologySuite.Geometries.Coordinate(startX, startY + stepY),
                        new NetTopologySuite.Geometries.Coordinate(startX, startY),
                    };

                    startY += stepY;

                    var ring = new LinearRing(coordinatesPart);
                    var polyPart = new Polygon(ring);
                    polygons[index] = polyPart;
                    index++;
                }

                startX += stepX;
            }

            var intersectedPolygons = new List<Polygon>();

            foreach (var poly in polygons)
            {
                // Clipping to the zone can split one grid cell into several pieces, so each piece
                // is queued and handled on its own.
                var intersected = poly.Intersection(polygon);

                var tempPoly = new Queue<Polygon>();

                if (!intersected.IsEmpty)
                {
                    if (intersected is Polygon intersectedPoly)
                    {
                        tempPoly.Enqueue(intersectedPoly);
                    }
                    else if (intersected is NetTopologySuite.Geometries.MultiPolygon multyPoly && multyPoly != null)
                    {
                        foreach (var geo in multyPoly.Geometries)
                        {
                            if (geo is Polygon tempIntersectedPoly)
                            {
                                tempPoly.Enqueue(tempIntersectedPoly);
                            }
                        }
                    }


                    foreach (var excludedPoly in excludedPolygons)
                    {
                        // The count is taken before the loop, so each pass only processes the
                        // pieces that were queued before it. Pieces produced by this subtraction
                        // are checked against the next excluded area rather than this one.
                        for (var count = tempPoly.Count; count > 0; count--)
                        {
                            var gp = tempPoly.Dequeue();

                            // A piece that holds the excluded area entirely is kept whole rather
                            // than being given a hole.
                            if (gp.Intersects(excludedPoly) && !gp.Contains(excludedPoly))
                            {
                                var difference = gp.Difference(excludedPoly);

                                if (difference is Polygon differenceComp)
                                {
                                    tempPoly.Enqueue(differenceComp);
                                }
                                else if (difference is NetTopologySuite.Geometries.MultiPolygon multyPoly)
                                {
                                    if (multyPoly != null)
                                    {
                                        foreach (var partDifference in multyPoly.Geometries)
                                        {
                                            if (partDifference is Polygon differenceComp1)
                                            {
                                                tempPoly.Enqueue(differenceComp1);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                tempPoly.Enqueue(gp);
                            }
                        }
                    }

                    var iteration = 0;
                    foreach (var item in tempPoly)
                    {
                        if (!item.IsEmpty)
                        {
                            intersectedPolygons.Add(item);
                        }
                        iteration++;
                    }
                }
            }

            var smallPolygons = new List<Polygon>();

            for (var i = 0; i < intersectedPolygons.Count; i++)
            {
                var item = intersectedPolygons[i];
                // Anything smaller than minAcres is moved out of the main list. The i-- keeps the
                // next element from being skipped after RemoveAt.
                var square = item.Coordinates.SquareMeters().ToAcres();

                if (square < minAcres)
                {
                    smallPolygons.Add(item);
                    intersectedPolygons.RemoveAt(i);
                    i--;
                }
            }

            foreach (var smallPolygon in smallPolygons)
            {
                var maxAttachmentLength = double.MinValue;
                var maxAttachmentIndex = -1;

                for (var inter = 0; inter < intersectedPolygons.Count; inter++)
                {
                    if (smallPolygon.Touches(intersectedPolygons[inter]))
                    {
                        // The length of the shared boundary decides which neighbour takes the
                        // small piece.
                        var lengthAttachment = smallPolygon.Intersection(intersectedPolygons[inter]).Length;

                        if (lengthAttachment > maxAttachmentLength)
                        {
                            maxAttachmentLength = lengthAttachment;
                            maxAttachmentIndex = inter;
                        }
                    }
                }

                if (maxAttachmentIndex > -1)
                {
                    // A merge is only kept when the union is a single polygon. If the small piece
                    // touches no neighbour, or the union comes out as a multipolygon, it is
                    // dropped from the result.
                    if (intersectedPolygons[maxAttachmentIndex].Union(smallPolygon) is Polygon attachedPoly)
                    {
                        intersectedPolygons[maxAttachmentIndex] = attachedPoly;
                    }
                }
            }

            zone.Cells = intersectedPolygons.ConvertAll(cp => cp.ToCell(excludedPolygons));
            zone.CellNumber = zone.Cells.Count;
        }
    }
}
