/*
 * Filters on MinsUnit.id rather than densityMeter.id, so the given id is compared with that unit's
 * own id; its text and @id binding equal those of the MinsUnit GPS filter.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.Densitys
{
    public class MinsUnitDensityMeterIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public MinsUnitDensityMeterIdQueryParameter(string id)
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
