namespace Zaldetor.CosmosDB.Query.Measurements
{
    /// <summary>
    /// Attribute to control search by field name for measurement 
    /// </summary>
    public class MeasurementSearchQueryParameter : IQueryParameter
    {
        private readonly string search;
        private readonly string tableName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="search"></param>
        /// <param name="tableName"></param>
        public MeasurementSearchQueryParameter(string search, string tableName)
        {
            this.search = search;
            this.tableName = tableName;
        }

        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            if (this.search.Length > 0)
            {
                result.Add("@fieldName", this.search.ToLowerInvariant());
            }

            return result;

        }

        public string GetQuery()
        {
            // An empty search produces no clause.
            if (this.search.Length == 0)
                return string.Empty;

            // The table name is spliced into the SQL text, so only identifiers such as "m" or
            // "manual_1" are accepted. Anything else yields no clause.
            if (!System.Text.RegularExpressions.Regex.IsMatch(this.tableName ?? string.Empty, "^[A-Za-z_][A-Za-z0-9_]*$"))
                return string.Empty;

            // The stored fieldName and the bound search are both lowercased, so case does not matter.
            return " (Contains(LOWER(" + this.tableName + ".fieldName), @fieldName))";
        }
    }
}
