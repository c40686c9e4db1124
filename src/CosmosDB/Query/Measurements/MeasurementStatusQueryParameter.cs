namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control measurement fetch by status
    /// </summary>
    public class MeasurementStatusQueryParameter : IQueryParameter
    {
        private readonly string[] status;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status"></param>
        public MeasurementStatusQueryParameter(string[] status)
        {
            this.status = status;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.status.Length; i++)
            {
                result.Add($"@status{i}", this.status[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty array yields no clause, so statuses are not filtered.
            if (this.status.Length == 0)
                return string.Empty;

            // For two statuses the result is " (measurements.status = @status0 OR
            // measurements.status = @status1)". The parentheses group the ORs.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(" (measurements.status = @status0");
            for (int i = 1; i < this.status.Length; i++)
                stringBuilder.Append(" OR measurements.status = @status").Append(i);

            return stringBuilder.Append(")").ToString();
        }
    }
}
