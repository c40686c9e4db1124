/*
 * Supplies the condition detectors.id = @id and a dictionary binding @id to the stored id, for a
 * caller that joins the query text with its parameter values.
 */
namespace Zaldetor.CosmosDB.Query.Detectors
{
    public class DetectorIdQueryParameter : IQueryParameter
    {
        private string id;

        public DetectorIdQueryParameter(string id)
        {
            this.id = id;
        }

        public System.Collections.Generic.Dictionary<string, object> GetParameters()
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>()
            {
                    {"@id", id }
                };
            return parameters;
        }

        public string GetQuery()
        {
            // Returns a bare condition with no SELECT or WHERE keyword.
            return "detectors.id = @id";
        }
    }
}
