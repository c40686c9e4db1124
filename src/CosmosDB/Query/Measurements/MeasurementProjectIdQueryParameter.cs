/*
 * Filters measurements by the id of their nested project object. It compares
 * measurements.project.id with @projectId, which GetParameters binds to the stored string.
 */
namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control measurement fetch by project id
    /// </summary>
    public class MeasurementProjectIdQueryParameter : IQueryParameter
    {
        private readonly string projectId;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectId"></param>
        public MeasurementProjectIdQueryParameter(string projectId)
        {
            this.projectId = projectId;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@projectId", this.projectId }
            };
        }

        public string GetQuery()
        {
            // The path goes through the project sub-object rather than a top-level field, and the
            // clause is returned for any value.
            return "measurements.project.id = @projectId";
        }
    }
}
