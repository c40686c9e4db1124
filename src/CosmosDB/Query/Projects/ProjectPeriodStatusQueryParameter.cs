/*
 * Filters projects by their periodStatus field with an IN list, binding each entry as
 * @periodStatusN. It uses the same parameter names as ProjectPeriodStatusListQueryParameter but
 * targets projects.periodStatus instead of projectperiod.status.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by project period status
    /// </summary>
    public class ProjectPeriodStatusQueryParameter : IQueryParameter
    {
        private readonly List<string> status;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public ProjectPeriodStatusQueryParameter(List<string> status)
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
            // Zero entries give an empty clause.
            if (status.Count > 0)
            {
                var queryString = new System.Text.StringBuilder("projects.periodStatus IN (");
                // With one status the loop is skipped and the text is "projects.periodStatus IN
                // (@periodStatus0)". With three statuses the loop adds @periodStatus0 and
                // @periodStatus1 with commas, then the code closes the list with @periodStatus2).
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
