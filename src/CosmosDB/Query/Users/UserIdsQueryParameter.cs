using System.Text;

namespace Zaldetor.CosmosDB.Query.Users
{
    /// <summary>
    /// Attribute to control user fetch by ids
    /// </summary>
    public class UserIdsQueryParameter : IQueryParameter
    {
        private readonly string[] ids;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ids"></param>
        public UserIdsQueryParameter(string[] ids)
        {
            this.ids = ids;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.ids.Length; i++)
            {
              result.Add($"@id{i}", this.ids[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // For three ids this yields " (user.id = @id0 OR user.id = @id1 OR user.id =
            // @id2)". The clause is parenthesised so the ORs stay grouped when joined with other
            // clauses.
            StringBuilder stringBuilder = new StringBuilder(" (user.id = @id0");
            for (int i = 1; i < this.ids.Length; i++)
            {
                stringBuilder.Append(" OR user.id = @id").Append(i);
            }

            return stringBuilder.Append(")").ToString();
        }
    }
}
