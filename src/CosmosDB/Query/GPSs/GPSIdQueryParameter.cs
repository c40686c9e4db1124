/*
 * Pairs the predicate gps.id = @id with a one-entry dictionary holding the constructor's id, so
 * callers get the query text and its parameter value together.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.GPSs
{
    public class GPSIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public GPSIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "gps.id = @id";
        }
    }
}
