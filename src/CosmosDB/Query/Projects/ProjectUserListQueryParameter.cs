using System.Text;

namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by user list
    /// </summary>
    public class ProjectUserListQueryParameter : IQueryParameter
    {
        private readonly List<string> projectOwnerIds;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectOwnerIds"></param>
        public ProjectUserListQueryParameter(List<string> projectOwnerIds)
        {
            this.projectOwnerIds = projectOwnerIds;
        }
        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < projectOwnerIds.Count; i++)
            {
              result.Add($"@projectOwner{i}", projectOwnerIds[i]);
            }
            return result;
        }
        public string GetQuery()
        {
            // An empty list gives an empty clause, so owners are not filtered.
            if (projectOwnerIds.Count == 0)
                return string.Empty;
            var queryString = new StringBuilder("projects.projectOwner.id IN (");
            for (int i = 0; i < projectOwnerIds.Count - 1; i++)
            {
                queryString.Append($"@projectOwner{i}, ");
            }
            queryString.Append($"@projectOwner{projectOwnerIds.Count - 1})");
            return queryString.ToString();
        }
    }
}
