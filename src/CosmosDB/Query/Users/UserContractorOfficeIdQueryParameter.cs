/*
 * Filters users to one contractor office by comparing user.contractorOfficeId with
 * @contractorOfficeId, which is bound from the constructor's string. It mirrors the measurement
 * filter of the same kind but uses the user alias.
 */
namespace Zaldetor.CosmosDB.Query.Users
{
    /// <summary>
    /// Attribute to control user fetch by contractor office id
    /// </summary>
    public class UserContractorOfficeIdQueryParameter : IQueryParameter
    {
        private readonly string contractorOfficeId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="contractorOfficeId"></param>
        public UserContractorOfficeIdQueryParameter(string contractorOfficeId)
        {
            this.contractorOfficeId = contractorOfficeId;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@contractorOfficeId", this.contractorOfficeId }
            };
        }

        public string GetQuery()
        {
            // Returned for any value, null or empty included, because there is no empty check.
            return "user.contractorOfficeId = @contractorOfficeId";
        }
    }
}
