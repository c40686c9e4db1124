/*
 * Produces exactly the same predicate and parameter as the other MinsUnit filters; only the class
 * name differs, so the result depends solely on the id given.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.GPSs
{
    public class MinsUnitGPSIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public MinsUnitGPSIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "MinsUnit.id = @id";
        }
    }
}
