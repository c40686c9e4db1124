/*
 * Supplies the filter condition MinsUnit.element = @element together with a one-entry dictionary
 * that binds @element to the id given at construction.
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.AreaCalculations
{
    public class MinsUnitAreaCalculationIdQueryParameter : IQueryParameter
    {
        private string id;

        public MinsUnitAreaCalculationIdQueryParameter(string id)
        {
            this.id = id;
        }

        public Dictionary<string, object> GetParameters()
        {
            // The key must match the placeholder in GetQuery, or the condition is left without a
            // value.
            var parameters = new Dictionary<string, object>()
            {
                    {"@element", id }
                };
            return parameters;
        }

        public string GetQuery()
        {
            return "MinsUnit.element = @element";
        }
    }
}
