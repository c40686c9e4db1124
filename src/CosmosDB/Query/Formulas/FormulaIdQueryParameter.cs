/*
 * Builds the filter condition formula.id = @id and its parameter dictionary, binding @id to the id
 * given at construction.
 */
namespace Zaldetor.CosmosDB.Query.Formulas
{
    public class FormulaIdQueryParameter : IQueryParameter
    {
        private string id;

        public FormulaIdQueryParameter(string id)
        {
            this.id = id;
        }

        public System.Collections.Generic.Dictionary<string, object> GetParameters()
        {
            // A new dictionary is built on each call, so a caller may add or change entries
            // without affecting later results.
            var parameters = new System.Collections.Generic.Dictionary<string, object>()
            {
                    {"@id", id }
                };
            return parameters;
        }

        public string GetQuery()
        {
            return "formula.id = @id";
        }
    }
}
