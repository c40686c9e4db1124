/*
 * Turns an uploaded CSV byte array into a list of records with CsvHelper, using the invariant
 * culture for numbers. A class map binds the "Point ID", "Latitude" and "Longitude" headers to the
 * CarbonCsv properties. Null input, or any exception while the rows are read, gives null instead
 * of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using System.Globalization;

namespace Zaldetor.Web.UI.Shared
{
    public class CarbonCsv
    {
        public int PointId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public sealed class CarbonCsvMap : ClassMap<CarbonCsv>
    {
        public CarbonCsvMap()
        {
            Map(m => m.PointId).Name("Point ID");
            Map(m => m.Latitude).Name("Latitude");
            Map(m => m.Longitude).Name("Longitude");
        }
    }

    public static class CsvImporterHelper
    {
        public static List<T> CsvImporterHelperParse<T>(byte[] bytes) where T : class
        {
            if (bytes == null)
            {
                return null;
            }

            using (TextReader fileReader = new StreamReader(new MemoryStream(bytes), Encoding.Default))
            using (var csv = new CsvReader(fileReader, CultureInfo.InvariantCulture))
            {
                // The map is registered for CarbonCsv only, so any other T is read with
                // CsvHelper's default header-to-property matching.
                csv.Context.RegisterClassMap<CarbonCsvMap>();

                try
                {
                    // GetRecords is lazy, so ToList must run inside the try for parse errors to
                    // reach the catch.
                    return csv.GetRecords<T>().ToList();
                }
                    
                catch (Exception)
                {
                    return null;
                }
            }

        }


    }
}
