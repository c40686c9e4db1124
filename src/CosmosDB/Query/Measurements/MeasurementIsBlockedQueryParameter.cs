/*
 * Filters measurements by the isBlocked flag. The clause compares measurements.isBlocked with
 * @isBlocked, and GetParameters binds the stored bool under that name.
 */
namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control measurement fetch by blocked status 
    /// </summary>
    public class MeasurementIsBlockedQueryParameter : IQueryParameter
    {
        /// <summary>
        /// Set once in the constructor. Both true and false produce a clause, so this filter never
        /// drops out.
        /// </summary>
        private readonly bool isBlocked;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isBlocked"></param>
        public MeasurementIsBlockedQueryParameter(bool isBlocked)
        {
            this.isBlocked = isBlocked;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@isBlocked", this.isBlocked }
            };
        }

        public string GetQuery()
        {
            return "measurements.isBlocked = @isBlocked";
        }
    }
}
