namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by active status
    /// </summary>
    public class ProjectIsActiveQueryParameter : IQueryParameter
    {
        private readonly bool isActive;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isActive"></param>
        public ProjectIsActiveQueryParameter(bool isActive)
        {
            this.isActive = isActive;
        }

        /// <summary>
        /// The value is bound as a boolean, so documents holding the string "true" do not match.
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
            return "projects.isActive = @isActive";
        }
    }
}
