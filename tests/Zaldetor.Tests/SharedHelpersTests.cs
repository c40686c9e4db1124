/*
 * Checks the web UI's geometry and file helpers. Covered are CSV and path imports from bytes, area
 * in square meters and acres, and conversions between Google Maps, Cosmos spatial and
 * NetTopologySuite shapes. Also covered are hole removal when cells are built, grid splitting of a
 * zone with exclusions, and the building of storage paths. Box makes Cosmos polygons in (lng, lat)
 * order and Square makes Google point lists in (lat, lng) order, so one set of corners can be
 * compared across both forms.
 */
using System.Text;
using GoogleMapsComponents.Maps;
using Microsoft.Azure.Cosmos.Spatial;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Misc;
using Zaldetor.Web.UI.Shared;
using Zaldetor.Web.UI.Shared.Constants;
using Xunit;

namespace Zaldetor.Tests;

public class SharedHelpersTests
{
    // A ring given as (lat, lng) corners, closed, in Cosmos order (lng, lat).
    private static Polygon Box(double lat1, double lng1, double lat2, double lng2) =>
        new(new[] { new Position(lng1, lat1), new Position(lng1, lat2), new Position(lng2, lat2), new Position(lng2, lat1), new Position(lng1, lat1) });

    /// <summary>
    /// Four open corners in (lat, lng) order, without the closing point that Box adds.
    /// </summary>
    private static List<LatLngLiteral> Square(double lat1, double lng1, double lat2, double lng2) =>
        new() { new(lat1, lng1), new(lat1, lng2), new(lat2, lng2), new(lat2, lng1) };

    [Fact]
    public void CsvImportReadsCarbonPointsAndNullGivesNull()
    {
        // The three header columns are expected to fill PointId, Latitude and Longitude.
        var bytes = Encoding.UTF8.GetBytes("Point ID,Latitude,Longitude\n1,45.5,-93.25\n2,45.6,-93.5\n");

        var points = CsvImporterHelper.CsvImporterHelperParse<CarbonCsv>(bytes);

        Assert.Equal(new[] { 1, 2 }, points.Select(p => p.PointId));
        Assert.Equal(-93.5, points[1].Longitude);
        Assert.Null(CsvImporterHelper.CsvImporterHelperParse<CarbonCsv>(null!));
    }

    [Fact]
    public async Task PathImportReadsBothLineFormsAndSkipsHeader()
    {
        // Lines may be id,lat,lng or lat,lng, and a text header line is skipped.
        var withIds = await PathImporter.ParsePathToCoordinates(Encoding.UTF8.GetBytes("1,45.5,-93.25\r\n2,45.6,-93.5\r\n"));
        // Only two longitudes come back, so reading ends at the blank line and the 9,9 after it is
        // never parsed.
        var plain = await PathImporter.ParsePathToCoordinates(Encoding.UTF8.GetBytes("Latitude,Longitude\r\n45.5,-93.25\r\n45.6,-93.5\r\n\r\n9,9\r\n"));
        var headed = await PathImporter.ParsePathToCoordinates(Encoding.UTF8.GetBytes("Point,Latitude,Longitude\r\n1,45.5,-93.25\r\n"));

        Assert.Equal(new[] { 45.5, 45.6 }, withIds.Select(c => c.Lat));
        Assert.Equal(new[] { -93.25, -93.5 }, plain.Select(c => c.Lng));
        Assert.Equal(45.5, Assert.Single(headed).Lat);
    }

    [Fact]
    public void AreaOfSquareInSquareMetersAndAcres()
    {
        // The point list's area is the closed ring's area rounded to 2 decimals, whatever the
        // winding order.
        var square = Square(0, 0, 0.001, 0.001);
        // The reference ring closes the square by repeating its first point and uses Lat as X and
        // Lng as Y.
        var ring = square.Append(square[0]).Select(c => new NetTopologySuite.Geometries.Coordinate(c.Lat, c.Lng)).ToArray();

        Assert.Equal(Math.Round(ring.SquareMeters(), 2, MidpointRounding.AwayFromZero), square.SquareMeters());
        Assert.Equal(square.SquareMeters(), Enumerable.Reverse(square).ToList().SquareMeters());
        // One acre is 4046.86 square meters, checked to 4 decimals.
        Assert.Equal(1.0, 4046.86.ToAcres(), 4);
    }

    [Fact]
    public void CoordinateConversionsAndValidity()
    {
        var square = Square(1, 2, 3, 4);
        // ToAzurePolygon stores longitude first, so the first corner (1, 2) gives Longitude 2.
        var azure = square.ToAzurePolygon();
        Assert.Equal(2, azure.Rings[0].Positions[0].Longitude);
        Assert.Equal(square.Select(c => (c.Lat, c.Lng)), azure.ToGoogleCoordinates().Select(c => (c.Lat, c.Lng)));
        // MapToPolygon reads rings of [lng, lat] pairs, so the second pair [4, 3] has Latitude 3.
        Assert.Equal(3, PolygonUtils.MapToPolygon(new[] { new[] { new[] { 2.0, 1.0 }, new[] { 4.0, 3.0 } } }).Rings[0].Positions[1].Latitude);
        Assert.Null(PolygonUtils.MapToPolygon(null!));

        var coordinates = square.ConvertAll(c => new Coordinate { Latitude = c.Lat, Longitude = c.Lng });
        Assert.Equal(coordinates.Select(c => (c.Latitude, c.Longitude)), coordinates.ToMapsCoordinates().Select(c => (c.Lat, c.Lng)));
        var topology = GeometryConverterExtension.ToTopologyPolygon(coordinates);
        Assert.Equal(topology, PolygonUtils.ToTopologyPolygon(coordinates));
        // IsSelfIntersecting returns an empty string for a valid ring and some text for a crossing
        // one; the bow tie's edges from (0,0) to (1,1) and from (1,0) to (0,1) cross.
        Assert.Equal(string.Empty, topology.IsSelfIntersecting());
        var bowTie = new List<Coordinate> { new() { Latitude = 0, Longitude = 0 }, new() { Latitude = 1, Longitude = 1 }, new() { Latitude = 1, Longitude = 0 }, new() { Latitude = 0, Longitude = 1 } };
        Assert.NotEqual(string.Empty, GeometryConverterExtension.ToTopologyPolygon(bowTie).IsSelfIntersecting());

        // A hole wholly inside the cell is taken off its area; one outside is not.
        var cellSquare = Square(0, 0, 0.001, 0.001);
        var hole = Square(0.0002, 0.0002, 0.0004, 0.0004).ConvertAll(c => new Coordinate { Latitude = c.Lat, Longitude = c.Lng });
        // The second hole, topology, spans 1 to 3 by 2 to 4 and so lies wholly outside the cell.
        var cell = GeometryConverterExtension.ToTopologyPolygon(cellSquare.ConvertAll(c => new Coordinate { Latitude = c.Lat, Longitude = c.Lng }))
            .ToCell(new() { PolygonUtils.ToTopologyPolygon(hole), topology });
        // Precision 0 compares the areas to whole square meters.
        Assert.Equal(cellSquare.SquareMeters() - Square(0.0002, 0.0002, 0.0004, 0.0004).SquareMeters(), cell.ComputedArea, 0);
        // The boundary keeps the outer ring, whose third corner is (0.001, 0.001).
        Assert.Equal(0.001, cell.Boundaries.Rings[0].Positions[2].Latitude);
    }

    [Fact]
    public void SplitCutsExclusionAndMergesSmallPieces()
    {
        // Two columns of about 153 acres; the strip leaves a 3-acre sliver in the first one,
        // which joins the second.
        var zone = new Zone { Boundaries = Box(0, 0, 0.01, 0.01), ExcludedArea = new() { Box(0.0045, -0.001, 0.0049, 0.011) } };

        GridPolygonSplit.Split(zone, 2, 1, 10);

        // The strip runs past the zone in longitude, so only its part between 0 and 0.01 is taken
        // off.
        var expected = Square(0, 0, 0.01, 0.01).SquareMeters() - Square(0.0045, 0, 0.0049, 0.01).SquareMeters();
        Assert.Equal(2, zone.CellNumber);
        Assert.Equal(2, zone.Cells.Count);
        Assert.InRange(zone.Cells.Sum(c => c.ComputedArea), expected * 0.999, expected * 1.001);
        // The second cell, which holds the merged sliver, must be 10 to 20 percent larger than the
        // first.
        Assert.InRange(zone.Cells[1].ComputedArea, zone.Cells[0].ComputedArea * 1.1, zone.Cells[0].ComputedArea * 1.2);

        // The first column keeps a 22-acre rim around an inner exclusion; merged into the second,
        // the cell rings the exclusion: its area leaves the exclusion out, its boundary is the rim.
        var ringed = new Zone { Boundaries = Box(45, 0, 45.01, 0.01), ExcludedArea = new() { Box(45.0005, 0.001, 45.0055, 0.009) } };
        GridPolygonSplit.Split(ringed, 2, 1, 50);
        var cell = Assert.Single(ringed.Cells);
        // The whole exclusion lies inside the box, so all of it is taken off.
        expected = Square(45, 0, 45.01, 0.01).SquareMeters() - Square(45.0005, 0.001, 45.0055, 0.009).SquareMeters();
        Assert.InRange(cell.ComputedArea, expected * 0.999, expected * 1.001);
        // There is a single ring and every point lies on the outer box's edge, so the exclusion is
        // not drawn as a hole.
        Assert.All(Assert.Single(cell.Boundaries.Rings).Positions, p => Assert.True(p.Latitude is 45 or 45.01 || p.Longitude is 0 or 0.01));
    }

    [Fact]
    public void FilePathsAndSizes()
    {
        // File names are lowercased and their spaces become underscores.
        Assert.Equal("p/pin/i/fields/f/boundaries/north_field.kml", FilePathConstructor.GetProjectAreaBoundariesPath("p", "i", "f", "North Field.KML"));
        // This path starts with a slash, unlike the project paths.
        Assert.Equal("/m/results/maps/c_distribution.pdf", FilePathConstructor.GetCDistributionPath("m"));
        Assert.Equal("p/pin/i/propertyOwner_01_GovId.pdf", FilePathConstructor.GetPropertyOwnerGovIdPath("p", "i", "01"));
        // Folder names are trimmed and inner spaces become underscores, but their case is kept.
        Assert.Equal("p/period/q/pdrp/d/cis/Soil_Carbon", FilePathConstructor.GetCisFolderPath("p", "q", "d", " Soil Carbon "));
    }
}
