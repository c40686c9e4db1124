/*
 * Filters projects by a top-level projects.country field, binding the stored string as @country.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by country
    /// </summary>
    public class ProjectPMAccessCountryQueryParameter : IQueryParameter
    {
        private readonly string country;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="country"></param>
        public ProjectPMAccessCountryQueryParameter(string country)
        {
            this.country = country;
        }

        public Dictionary<string, object> GetParameters()
        {
            return new Dictionary<string, object>()
            {
                { "@country", this.country }
            };
        }

        public string GetQuery()
        {
            // This path differs from projects.address.country, which ProjectCountryQueryParameter
            // uses. The clause is returned for any value.
            return "projects.country = @country";
        }
    }
}
