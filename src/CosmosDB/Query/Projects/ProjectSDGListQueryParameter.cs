/*
 * Builds an IN filter on projects.projectSdg.status from a list, binding each entry as @sdgN. N is
 * the list index, so text placeholders and dictionary keys line up.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by sdg
    /// </summary>
    public class ProjectSDGListQueryParameter : IQueryParameter
    {
        private readonly List<string> sdgs;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sdgs"></param>
        public ProjectSDGListQueryParameter(List<string> sdgs)
        {
            this.sdgs = sdgs;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < sdgs.Count; i++)
            {
              result.Add($"@sdg{i}", sdgs[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty list gives no clause.
            if (sdgs.Count > 0)
            {
                var queryString = new System.Text.StringBuilder("projects.projectSdg.status IN (");
                // Every placeholder but the last gets a trailing ", ". For three entries the
                // result is "projects.projectSdg.status IN (@sdg0, @sdg1, @sdg2)".
                for (int i = 0; i < sdgs.Count - 1; i++) {
                    queryString.Append($"@sdg{i}, ");
                }
                queryString.Append($"@sdg{sdgs.Count - 1})");
                return queryString.ToString();
            }
            return string.Empty;
        }
    }
}
