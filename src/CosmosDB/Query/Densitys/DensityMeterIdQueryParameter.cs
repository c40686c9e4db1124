/*
 * Has the same shape as the area calculation filter but targets density meters: the predicate
 * compares densityMeter.id with @id, which is bound to the id passed to the constructor.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.Densitys
{
    public class DensityMeterIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public DensityMeterIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "densityMeter.id = @id";
        }
    }
}
