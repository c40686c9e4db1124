/*
 * Builds an IN filter on projectperiod.status, binding each list entry as @periodStatusN. N is the
 * entry's index in both GetQuery and GetParameters.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project period fetch by period status list
    /// </summary>
    public class ProjectPeriodStatusListQueryParameter : IQueryParameter
    {
        /// <summary>
        /// Stored without copying, so both methods read the list's current contents. Its count must
        /// not change between the two calls, or placeholders and keys will not match.
        /// </summary>
        private readonly List<string> status;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public ProjectPeriodStatusListQueryParameter(List<string> status)
        {
            this.status = status;
        }
        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < status.Count; i++)
            {
              result.Add($"@periodStatus{i}", status[i]);
            }
            return result;
        }
        public string GetQuery()
        {
            // An empty list gives no clause.
            if (status.Count > 0)
            {
                // For ["Open","Closed"] the result is "projectperiod.status IN (@periodStatus0,
                // @periodStatus1)".
                var queryString = new System.Text.StringBuilder("projectperiod.status IN (");
                for (int i = 0; i < status.Count - 1; i++)
                {
                    queryString.Append($"@periodStatus{i}, ");
                }
                queryString.Append($"@periodStatus{status.Count - 1})");
                return queryString.ToString();
            }
            return string.Empty;
        }
    }
}
