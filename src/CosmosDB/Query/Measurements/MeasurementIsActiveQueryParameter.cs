namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control measurement fetch by active status
    /// </summary>
    public class MeasurementIsActiveQueryParameter : IQueryParameter
    {
        private readonly bool isActive;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isActive"></param>
        public MeasurementIsActiveQueryParameter(bool isActive)
        {
            this.isActive = isActive;
        }

        /// <summary>
        /// The value is bound as a boolean, so it matches only JSON true or false.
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
            return "measurements.isActive = @isActive";
        }
    }
}
