/*
 * Pairs the condition MinsUnit.element = @element with a dictionary that binds @element to the id
 * passed in.
 */
namespace Zaldetor.CosmosDB.Query.Formulas
{
    public class MinsUnitFormulaIdQueryParameter : IQueryParameter
    {
        private string id;

        public MinsUnitFormulaIdQueryParameter(string id)
        {
            this.id = id;
        }

        public System.Collections.Generic.Dictionary<string, object> GetParameters()
        {
            // The key is @element, not @id, so that it matches the placeholder returned by
            // GetQuery.
            var parameters = new System.Collections.Generic.Dictionary<string, object>()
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
