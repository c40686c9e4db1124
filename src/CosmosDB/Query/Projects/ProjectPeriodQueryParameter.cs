namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project period fetch by project title or readable id
    /// </summary>
    public class ProjectPeriodQueryParameter : IQueryParameter
    {
        private readonly string query;
        private readonly bool includeReadableId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="query"></param>
        /// <param name="includeReadableId"></param>
        public ProjectPeriodQueryParameter(string query, bool includeReadableId = false)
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
            // A null or empty query produces no clause.
            if (string.IsNullOrEmpty(query))
                return string.Empty;

            // The search is a case-insensitive substring match on either the project's title or
            // its readableId, read through the period's embedded project.
            return @"(CONTAINS(projectperiod.project.title, @query, true) OR CONTAINS(projectperiod.project.readableId, @query, true))";
        }
    }
}
