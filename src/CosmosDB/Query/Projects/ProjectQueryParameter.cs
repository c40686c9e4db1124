/*
 * Free-text project search. One @query value is matched, ignoring case, against the title, the
 * readableId and the project owner's name, email and username. A project matches when any of the
 * five fields does.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by project title, readable id or project owner
    /// </summary>
    public class ProjectQueryParameter : IQueryParameter
    {
        private readonly string query;
        private readonly bool includeReadableId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="query"></param>
        /// <param name="includeReadableId"></param>
        public ProjectQueryParameter(string query, bool includeReadableId = false)
        {
            this.query = query;
            this.includeReadableId = includeReadableId;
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
            // A null or empty query returns no clause, though GetParameters still binds @query.
            if (string.IsNullOrEmpty(query))
                return string.Empty;

            // The third CONTAINS argument, true, makes each comparison ignore case.
            return @"(CONTAINS(projects.title, @query, true) OR CONTAINS(projects.readableId, @query, true) OR CONTAINS(projects.projectOwner.name, @query, true) OR CONTAINS(projects.projectOwner.email, @query, true) OR CONTAINS(projects.projectOwner.username, @query, true))";
        }
    }
}
