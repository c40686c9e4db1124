/*
 * Filters by projectOwner.status with an exact match against @status, which GetParameters binds to
 * the stored string. The clause uses the projectOwner alias rather than piaf.
 */
namespace Zaldetor.CosmosDB.Query.ProjectOwnerInterestApplication
{
    public class ProjectOwnerIAFStatusQueryParameter : IQueryParameter
    {
        private readonly string status;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public ProjectOwnerIAFStatusQueryParameter(string status)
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

        public string GetQuery()
        {
            // Returned unconditionally, whatever the status value is.
            return "projectOwner.status = @status";
        }
    }
}
