/*
 * Filters interest applications by an exact match on piaf.status, binding the constructor's status
 * string to @status.
 */
namespace Zaldetor.CosmosDB.Query.ProjectOwnerInterestApplication
{
    public class PIAFStatusQueryParameter : IQueryParameter
    {
        private readonly string status;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public PIAFStatusQueryParameter(string status)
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
            // There is no empty check here, so an empty or null status is still bound and compared
            // as a value.
            return "piaf.status = @status";
        }
    }
}
