/*
 * Filters users by a substring of their name: CONTAINS with true as its third argument matches
 * without regard to case, so @name "ADMIN" also matches a name such as "sysadmin".
 */
using System.Collections.Generic;

namespace Zaldetor.CosmosDB.Query.Users
{
    public class UserNameQueryParameter : IQueryParameter
    {
        private readonly string name;

        public UserNameQueryParameter(string name)
        {
            this.name = name;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object> { { "@name", name } };
        }

        public string GetQuery()
        {
            return "CONTAINS(user.name, @name, true)";
        }
    }
}
