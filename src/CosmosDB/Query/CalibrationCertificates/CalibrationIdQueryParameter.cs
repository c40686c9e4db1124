/*
 * Supplies a query condition matching a calibration by its id, with the id passed as a bound
 * parameter rather than written into the query text.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.CalibrationCertificates
{
    public class CalibrationIdQueryParameter : IQueryParameter
    {
        public CalibrationIdQueryParameter(string id)
        {
            this.id = id;
        }

        readonly string id;

        public Dictionary<string, object> GetParameters()
        {
            // The "@id" key must match the placeholder in GetQuery exactly for the value to be
            // bound.
            return new()
            {
                { "@id", id }
            };
        }

        public string GetQuery()
        {
            return "calibration.id = @id";
        }
    }
}
