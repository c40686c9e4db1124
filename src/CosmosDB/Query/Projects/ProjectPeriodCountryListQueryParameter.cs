/*
 * Builds an IN filter on the country of the project nested in each project period,
 * projectperiod.project.address.country. Each list entry is bound as @countryN by its index.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project period fetch by country list
    /// </summary>
    public class ProjectPeriodCountryListQueryParameter : IQueryParameter
    {
        private readonly List<string> country;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="country"></param>
        public ProjectPeriodCountryListQueryParameter(List<string> country)
        {
            this.country = country;
        }
        public Dictionary<string, object> GetParameters()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            for (int i = 0; i < country.Count; i++)
            {
                result.Add($"@country{i}", country[i]);
            }
            return result;
        }
        public string GetQuery()
        {
            // An empty list returns an empty clause, and GetParameters returns an empty
            // dictionary.
            if (country.Count > 0)
            {
                var queryString = new System.Text.StringBuilder("projectperiod.project.address.country IN (");
                // For two countries the text is "projectperiod.project.address.country IN
                // (@country0, @country1)". The loop adds every placeholder but the last with ", ",
                // then the code appends the last one and ")".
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
