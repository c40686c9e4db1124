/*
 * Builds an IN filter on projects.address.country from a list of countries. Each entry is bound as
 * @countryN, where N is its list index in both methods.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by country list
    /// </summary>
    public class ProjectCountryListQueryParameter : IQueryParameter
    {
        private readonly List<string> country;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="country"></param>
        public ProjectCountryListQueryParameter(List<string> country)
        {
            this.country = country;
        }
        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < this.country.Count; i++)
            {
              result.Add($"@country{i}", this.country[i]);
            }

            return result;

        }
        public string GetQuery()
        {
            // An empty list returns an empty clause, and GetParameters returns an empty
            // dictionary.
            if (country.Count > 0)
            {
                var queryString = new System.Text.StringBuilder("projects.address.country IN (");
                // The loop writes every placeholder but the last with a trailing comma, and the
                // last one closes the list. For three countries the result is
                // "projects.address.country IN (@country0, @country1, @country2)". For one country
                // the loop is skipped and the result is "IN (@country0)".
                for (int i = 0; i < country.Count - 1; i++)
                {
                    queryString.Append($"@country{i}, ");
                }
                queryString.Append($"@country{country.Count - 1})");
                return queryString.ToString();
            }
            return string.Empty;
        }
    }
}
