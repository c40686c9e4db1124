namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control manual measurement fetch by field ids
    /// </summary>
    public class ManualMeasurementFieldIdsQueryParameter : IQueryParameter
    {
        private readonly string[] ids;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ids"></param>
        public ManualMeasurementFieldIdsQueryParameter(string[] ids)
        {
            this.ids = ids;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.ids.Length; i++)
            {
              result.Add($"@fieldId{i}", this.ids[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty array yields no clause, so field ids are not filtered.
            if (this.ids.Length == 0)
                return string.Empty;

            // For two ids the result is " (manualMeasurements.fieldId = @fieldId0 OR
            // manualMeasurements.fieldId = @fieldId1)". The ORs are wrapped in parentheses.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(" (manualMeasurements.fieldId = @fieldId0");
            for (int i = 1; i < this.ids.Length; i++)
            {
                stringBuilder.Append(" OR manualMeasurements.fieldId = @fieldId").Append(i);
            }

            return stringBuilder.Append(')').ToString();
        }
    }
}
