/*
 * Reads an uploaded text file of coordinates into map points. Only the text before the first
 * "\r\n\r" (a blank line in CRLF text) is parsed, one line at a time. Rows with three fields take
 * latitude and longitude from the second and third fields. Rows with two fields take them from the
 * first and second.
 */
using Zaldetor.Model.Misc;
using GoogleMapsComponents.Maps;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Zaldetor.Web.UI.Shared
{
    public static class PathImporter
    {
        public static async Task<List<LatLngLiteral>> ParsePathToCoordinates(byte[] file)
        {
            var coordinates = new List<LatLngLiteral>();
            var reader = new StreamReader(new MemoryStream(file));

            using (reader)
            {
                var text = await reader.ReadToEndAsync();

                var first = text.Split("\r\n\r")[0];

                foreach (var line in first.Split("\n"))
                {
                    var row = line.Split(",");

                    // Header rows are skipped by the "Latitude"/"Longitude" text check. Example:
                    // "7,45.2,-93.1" becomes lat 45.2, lng -93.1. A non-numeric value in a data
                    // row throws, and the parse uses the current culture.
                    if (row.Length == 3 && row[1] != null && row[2] != null
                        && !row[1].Contains("Latitude") && !row[2].Contains("Longitude"))
                    {
                        var lng = System.Convert.ToDouble(row[2]);
                        var lat = System.Convert.ToDouble(row[1]);

                        coordinates.Add(new LatLngLiteral(lat, lng));
                    }
                    else if (row.Length == 2 && row[0] != null && row[1] != null
                        && !row[0].Contains("Latitude") && !row[1].Contains("Longitude"))
                    {
                        coordinates.Add(new LatLngLiteral(System.Convert.ToDouble(row[0]), System.Convert.ToDouble(row[1])));
                    }
                }
            }

            return coordinates;
        }
    }
}
