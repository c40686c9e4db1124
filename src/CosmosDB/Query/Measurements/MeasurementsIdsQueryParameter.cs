namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control measurements fetch by ids
    /// </summary>
    public class MeasurementsIdsQueryParameter : IQueryParameter
    {
        private readonly string[] ids;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ids"></param>
        public MeasurementsIdsQueryParameter(string[] ids)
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

            // For two ids the result is " (measurements.id = @id0 OR measurements.id = @id1)". The
            // parentheses keep the OR group intact.
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(" (measurements.id = @id0");
            for (int i = 1; i < this.ids.Length; i++)
                stringBuilder.Append(" OR measurements.id = @id").Append(i);

            return stringBuilder.Append(")").ToString();
        }
    }
}
