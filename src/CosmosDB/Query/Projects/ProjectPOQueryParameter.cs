/*
 * Text search that matches one @query value against the project's titleComponents.entity, its
 * readableId and six address fields. A project is kept if any of these fields contains the text,
 * ignoring case.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by entity, readable id or address text
    /// </summary>
    public class ProjectPOQueryParameter : IQueryParameter
    {
        private readonly string query;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="query"></param>
        public ProjectPOQueryParameter(string query)
        {
            this.query = query;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@query", this.query }
            };
        }

        public string GetQuery()
        {
            // A null or empty query gives no clause, so projects are not filtered by text.
            if (string.IsNullOrEmpty(query))
                return string.Empty;

            // The four appends form one parenthesised OR expression. Each piece ends with a space
            // so the next OR stays separated, and only the last piece closes the parenthesis.
            var queryString = new System.Text.StringBuilder();

            queryString.Append(@"(CONTAINS(projects.titleComponents.entity, @query, true) OR CONTAINS(projects.readableId, @query, true) ");
            queryString.Append(@"OR CONTAINS(projects.address.line1, @query, true) OR CONTAINS(projects.address.line2, @query, true) ");
            queryString.Append(@"OR CONTAINS(projects.address.city, @query, true) OR CONTAINS(projects.address.state, @query, true) ");
            queryString.Append(@"OR CONTAINS(projects.address.country, @query, true) OR CONTAINS(projects.address.postalCode, @query, true))");
            return queryString.ToString();
        }
    }
}
