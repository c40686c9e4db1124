namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control manual measurement fetch by ids
    /// </summary>
    public class ManualMeasurementsIdsQueryParameter : IQueryParameter
    {
        private readonly string[] ids;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ids"></param>
        public ManualMeasurementsIdsQueryParameter(string[] ids)
        {
            this.ids = ids;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.ids.Length; i++)
            {
              result.Add($"@id{i}", this.ids[i]);
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty array yields no clause, so ids are not filtered.
            if (this.ids.Length == 0)
                return string.Empty;

            // For three ids the result is " (manualMeasurements.id = @id0 OR ... = @id2)". The
            // leading space and parentheses let it join other clauses.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(" (manualMeasurements.id = @id0");
            for (int i = 1; i < ids.Length; i++)
                stringBuilder.Append(" OR manualMeasurements.id = @id").Append(i);

            return stringBuilder.Append(")").ToString();
        }
    }
}
