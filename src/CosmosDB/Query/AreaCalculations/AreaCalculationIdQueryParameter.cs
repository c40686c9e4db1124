/*
 * Builds a filter that matches one area calculation by id: GetQuery returns the predicate text,
 * and GetParameters supplies the value bound to its @id placeholder.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.AreaCalculations
{
    public class AreaCalculationIdQueryParameter : IQueryParameter
    {
        private readonly string id;

        public AreaCalculationIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@id", id } };
        }

        public string GetQuery()
        {
            return "areaCalculation.id = @id";
        }
    }
}
