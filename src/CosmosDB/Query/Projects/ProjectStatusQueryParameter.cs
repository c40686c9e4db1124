namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by project period status
    /// </summary>
    public class ProjectStatusQueryParameter : IQueryParameter
    {
        private readonly string status;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public ProjectStatusQueryParameter(string status)
        {
            this.status = status;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@status", this.status }
            };
        }

        /// <summary>
        /// The clause filters on periodStatus by exact equality, not on the status field.
        /// </summary>
        public string GetQuery()
        {

            return "projects.periodStatus = @status";

        }
    }
}
