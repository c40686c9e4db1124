/*
 * Builds an IN filter on projects.status from a status list, binding each entry as @statusN by its
 * index. The array-based measurement status filters produce the same names.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by project status list
    /// </summary>
    public class ProjectStatusListQueryParameter : IQueryParameter
    {
        private readonly List<string> status;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public ProjectStatusListQueryParameter(List<string> status)
        {
            this.status = status;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.status.Count; i++)
            {
              result.Add($"@status{i}", this.status[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty list returns no clause, and GetParameters returns an empty dictionary.
            if (status.Count > 0)
            {
                var queryString = new System.Text.StringBuilder("projects.status IN (");
                // For two statuses the text is "projects.status IN (@status0, @status1)". The last
                // placeholder is written after the loop, together with the closing parenthesis.
                for (int i = 0; i < status.Count - 1; i++)
                {
                    queryString.Append($"@status{i}, ");
                }
                queryString.Append($"@status{status.Count - 1})");
                return queryString.ToString();
            }
            return string.Empty;
        }
    }
}
