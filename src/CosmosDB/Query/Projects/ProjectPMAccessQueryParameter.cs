/*
 * Text search over projects. It matches @query against title, readableId and poName, and a match
 * in any one of them is enough.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by text
    /// </summary>
    public class ProjectPMAccessQueryParameter : IQueryParameter
    {
        private readonly string query;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="query"></param>
        public ProjectPMAccessQueryParameter(string query)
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
            // A null or empty query gives no clause, although GetParameters still returns the
            // @query entry.
            if (string.IsNullOrEmpty(query))
                return string.Empty;

            // The true argument makes each CONTAINS ignore case.
            return @"(CONTAINS(projects.title, @query, true) OR CONTAINS(projects.readableId, @query, true) OR CONTAINS(projects.poName, @query, true))";
        }
    }
}
