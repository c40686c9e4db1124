namespace Zaldetor.CosmosDB.Query.Users
{
    /// <summary>
    /// Attribute to control user fetch by role
    /// </summary>
    public class UserRoleQueryParameter : IQueryParameter
    {
        private readonly string role;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="role"></param>
        public UserRoleQueryParameter(string role)
        {
            this.role = role;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@role", this.role }
            };
        }

        /// <summary>
        /// The match is an exact, case-sensitive string equality on the role field.
        /// </summary>
        public string GetQuery()
        {
            return "user.role = @role";
        }
    }
}
