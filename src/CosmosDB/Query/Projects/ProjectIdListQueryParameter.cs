using System.Text;

namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by ids
    /// </summary>
    public class ProjectIdListQueryParameter : IQueryParameter
    {
        private readonly List<string> idList;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="idList"></param>
        public ProjectIdListQueryParameter(List<string> idList)
        {
            this.idList = idList;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.idList.Count; i++)
            {
              result.Add($"@project{i}", this.idList[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty list gives an empty clause, so ids are not filtered.
            if (this.idList.Count == 0)
                return string.Empty;
            var queryString = new StringBuilder("projects.id IN (");
            for (int i = 0; i < this.idList.Count - 1; i++)
            {
                queryString.Append($"@project{i}, ");
            }
            queryString.Append($"@project{this.idList.Count - 1})");
            return queryString.ToString();
        }
    }
}
