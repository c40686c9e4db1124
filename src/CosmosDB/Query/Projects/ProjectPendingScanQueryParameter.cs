namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by pending scan flag
    /// </summary>
    public class ProjectPendingScanQueryParameter : IQueryParameter
    {
        private readonly bool pendingScan;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pendingScan"></param>
        public ProjectPendingScanQueryParameter(bool pendingScan)
        {
            this.pendingScan = pendingScan;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@pendingScan", this.pendingScan }
            };
        }

        /// <summary>
        /// Documents lacking pendingScan do not equal either value and are excluded.
        /// </summary>
        public string GetQuery()
        {
            return "projects.pendingScan = @pendingScan";
        }
    }
}
