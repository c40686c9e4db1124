/*
 * Filters measurements to one contractor office. The fixed clause "measurements.contractorOfficeId
 * = @contractorOfficeId" is paired with a one-entry dictionary that binds the stored id to that
 * name.
 */
namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control measurement fetch by contractor office id
    /// </summary>
    public class MeasurementContractorOfficeIdQueryParameter : IQueryParameter
    {
        private readonly string contractorOfficeId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="contractorOfficeId"></param>
        public MeasurementContractorOfficeIdQueryParameter(string contractorOfficeId)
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
            // Unlike the list filters, this makes no empty check, so the clause is returned for
            // any stored value, including null or empty.
            return "measurements.contractorOfficeId = @contractorOfficeId";
        }
    }
}
