/*
 * Free-text search over project owner interest applications. One @query value is matched against
 * the project title, the owner name and the owner email.
 */
namespace Zaldetor.CosmosDB.Query.ProjectOwnerInterestApplication
{
    /// <summary>
    /// Attribute to control project owner interest application fetch by text
    /// </summary>
    public class PIAFQueryParameter : IQueryParameter
    {
        private readonly string query;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="query"></param>
        public PIAFQueryParameter(string query)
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
            // Null or empty text returns no clause, so applications are not filtered on text.
            if (string.IsNullOrEmpty(this.query))
                return string.Empty;

            // The third CONTAINS argument, true, makes each match ignore case. A match in any one
            // of the three fields is enough.
            return @"(CONTAINS(piaf.projectDescription.title, @query, true) OR CONTAINS(piaf.projectOwner.name, @query, true) OR CONTAINS(piaf.projectOwner.email, @query, true))";
        }
    }
}
