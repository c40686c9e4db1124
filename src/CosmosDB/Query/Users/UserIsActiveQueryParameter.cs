namespace Zaldetor.CosmosDB.Query.Users
{
    /// <summary>
    /// Attribute to control user fetch by active status
    /// </summary>
    public class UserIsActiveQueryParameter : IQueryParameter
    {
        private readonly bool isActive;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isActive"></param>
        public UserIsActiveQueryParameter(bool isActive)
        {
            this.isActive = isActive;
        }

        /// <summary>
        /// The value is passed as a boolean, so it matches only JSON true or false, not strings.
        /// </summary>
        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@isActive", this.isActive }
            };
        }

        public string GetQuery()
        {
            return "user.isActive = @isActive";
        }
    }
}
