/*
 * Cuts a zone's boundary into a grid of cells and removes excluded areas from each cell. It then
 * merges undersized pieces into neighbours and stores the result as the zone's cells. The grid
 * covers the boundary's bounding box and is clipped to the boundary. Each excluded polygon is
 * subtracted from every piece in turn, pieces below the acre limit are folded into the touching
 * piece they share most edge with, and the survivors become zone.Cells.
 */
using System.Collections.Generic;

using Zaldetor.Model.Measurements;
using Zaldetor.Model.Misc;

using GoogleMapsComponents.Maps;

using NetTopologySuite.Geometries;

using Coordinate = Zaldetor.Model.Misc.Coordinate;
using Polygon = NetTopologySuite.Geometries.Polygon;


namespace Zaldetor.Web.UI.Shared
{
    public class GridPolygonSplit
    {
        public static void Split(Zone zone, int xSide, int ySide, double minAcres)
        {
            var coordinates = PolygonUtils.ToGoogleCoordinates(zone.Boundaries);
            var polygon = GeometryConverterExtension.ToTopologyPolygon(coordinates.ConvertAll(c => new Coordinate { Latitude = c.Lat, Longitude = c.Lng }));
            var excludedPolygons = zone.ExcludedArea.ConvertAll(x => GeometryConverterExtension.ToTopologyPolygon(PolygonUtils.ToGoogleCoordinates(x).ConvertAll(c => 
                    new Coordinate { Latitude = c.Lat, Longitude = c.Lng })));

            // NTS orders envelope corners as min/min, min/max, max/max, max/min, so [2] minus [0]
            // gives the full width and height. Example: an X range of 0 to 10 with xSide 5 gives
            // stepX 2.
            var envelope = (Polygon)polygon.Envelope;
            var stepX = (envelope.Coordinates[2].X - envelope.Coordinates[0].X) / xSide;
            var stepY = (envelope.Coordinates[2].Y - envelope.Coordinates[0].Y) / ySide;

            var startX = envelope.Coordinates[0].X;
            var startY = envelope.Coordinates[0].Y;
            // Cells are stored column by column, so cell (i, j) lands at index i * ySide + j.
            var polygons = new Polygon[xSide * ySide];

            var index = 0;
            for (var i = 0; i < xSide; i++)
            {
                // Each column restarts at the bottom edge, while startX keeps advancing across
                // columns.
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
                // Clipping can split a cell into several polygons, for example where the boundary
                // is concave, so both Polygon and MultiPolygon results are unpacked into the
                // queue.
                var intersected = poly.Intersection(polygon);

                var pieces = new Queue<Polygon>();

                if (!intersected.IsEmpty)
                {
                    if (intersected is Polygon intersectedPoly)
                    {
                        pieces.Enqueue(intersectedPoly);
                    }
                    else if (intersected is NetTopologySuite.Geometries.MultiPolygon multiPolygon)
                    {
                        foreach (var geometry in multiPolygon.Geometries)
                        {
                            if (geometry is Polygon intersectedPart)
                            {
                                pieces.Enqueue(intersectedPart);
                            }
                        }
                    }


                    foreach (var excludedPoly in excludedPolygons)
                    {
                        // The count is fixed before the loop, so pieces re-enqueued for this
                        // excluded polygon are not tested against it again. Each piece is still
                        // tested against every later excluded polygon.
                        for (var count = pieces.Count; count > 0; count--)
                        {
                            var piece = pieces.Dequeue();

                            // A piece that misses the excluded area goes back unchanged. A piece
                            // that wholly contains it also goes back unchanged, so no hole is cut
                            // at this step. A difference that yields neither Polygon nor
                            // MultiPolygon (for example an empty result) drops the piece.
                            if (piece.Intersects(excludedPoly) && !piece.Contains(excludedPoly))
                            {
                                var difference = piece.Difference(excludedPoly);

                                if (difference is Polygon differencePolygon)
                                {
                                    pieces.Enqueue(differencePolygon);
                                }
                                else if (difference is NetTopologySuite.Geometries.MultiPolygon multiPolygon)
                                {
                                    foreach (var partDifference in multiPolygon.Geometries)
                                    {
                                        if (partDifference is Polygon partPolygon)
                                        {
                                            pieces.Enqueue(partPolygon);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                pieces.Enqueue(piece);
                            }
                        }
                    }

                    foreach (var item in pieces)
                    {
                        if (!item.IsEmpty)
                        {
                            intersectedPolygons.Add(item);
                        }
                    }
                }
            }

            var smallPolygons = new List<Polygon>();

            // After RemoveAt the next item shifts into slot i, so i is stepped back to test it.
            // Example: with minAcres 1, a 0.4-acre piece moves to smallPolygons.
            for (var i = 0; i < intersectedPolygons.Count; i++)
            {
                var item = intersectedPolygons[i];
                var acres = item.Coordinates.SquareMeters().ToAcres();

                if (acres < minAcres)
                {
                    smallPolygons.Add(item);
                    intersectedPolygons.RemoveAt(i);
                    i--;
                }
            }

            foreach (var smallPolygon in smallPolygons)
            {
                // Starting at double.MinValue lets even a zero-length contact (a shared corner
                // point) win, so any touching neighbour can be chosen.
                var maxAttachmentLength = double.MinValue;
                var maxAttachmentIndex = -1;

                for (var neighbourIndex = 0; neighbourIndex < intersectedPolygons.Count; neighbourIndex++)
                {
                    if (smallPolygon.Touches(intersectedPolygons[neighbourIndex]))
                    {
                        // Touches means only the boundaries meet, so the intersection is the
                        // shared edge and its length measures how much border the two pieces
                        // share.
                        var attachmentLength = smallPolygon.Intersection(intersectedPolygons[neighbourIndex]).Length;

                        if (attachmentLength > maxAttachmentLength)
                        {
                            maxAttachmentLength = attachmentLength;
                            maxAttachmentIndex = neighbourIndex;
                        }
                    }
                }

                // A small piece that touches no remaining piece is not added back and disappears
                // from the cells. The same happens when the union is not a single Polygon.
                if (maxAttachmentIndex > -1)
                {
                    if (intersectedPolygons[maxAttachmentIndex].Union(smallPolygon) is Polygon attachedPoly)
                    {
                        intersectedPolygons[maxAttachmentIndex] = attachedPoly;
                    }
                }
            }

            // CellNumber is kept equal to the final number of cells.
            zone.Cells = intersectedPolygons.ConvertAll(cp => cp.ToCell(excludedPolygons));
            zone.CellNumber = zone.Cells.Count;
        }
    }
}
