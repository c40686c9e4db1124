/*
 * Searches projects by owner. One @user value is matched, ignoring case, against the project
 * owner's name, email and username, and a match in any of them is enough.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by user
    /// </summary>
    public class ProjectUserQueryParameter : IQueryParameter
    {
        private readonly string user;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="user"></param>
        public ProjectUserQueryParameter(string user)
        {
            this.user = user;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@user", this.user }
            };
        }

        public string GetQuery()
        {
            // Null or empty user text returns no clause, but GetParameters still returns the @user
            // entry.
            if (string.IsNullOrEmpty(user))
                return string.Empty;

            // CONTAINS tests for a substring, so partial names or emails also match.
            return @"(CONTAINS(projects.projectOwner.name, @user, true) OR CONTAINS(projects.projectOwner.email, @user, true) OR CONTAINS(projects.projectOwner.username, @user, true))";
        }
    }
}
