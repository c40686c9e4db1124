/*
 * Restricts measurements to one partitionId. It returns a fixed equality clause and a dictionary
 * that binds the constructor's string to @partitionId, the only placeholder in that clause.
 */
namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control measurement fetch by partition id
    /// </summary>
    public class MeasurementPartitionIdQueryParameter : IQueryParameter
    {
        private readonly string partitionId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="partitionId"></param>
        public MeasurementPartitionIdQueryParameter(string partitionId)
        {
            this.partitionId = partitionId;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@partitionId", this.partitionId }
            };
        }

        public string GetQuery()
        {
            // The placeholder name must stay identical to the dictionary key in GetParameters, or
            // the parameter is not bound.
            return "measurements.partitionId = @partitionId";
        }
    }
}
