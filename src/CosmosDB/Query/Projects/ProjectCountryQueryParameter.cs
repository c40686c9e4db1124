/*
 * Filters projects to a single country by comparing projects.address.country with @country, which
 * GetParameters binds to the stored string.
 */
namespace Zaldetor.CosmosDB.Query.Projects
{
    /// <summary>
    /// Attribute to control project fetch by country
    /// </summary>
    public class ProjectCountryQueryParameter : IQueryParameter
    {
        private readonly string country;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="country"></param>
        public ProjectCountryQueryParameter(string country)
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
            // Unlike ProjectCountryListQueryParameter, this compares one value with = and has no
            // empty check, so a null or empty country is still bound.
            return "projects.address.country = @country";
        }
    }
}
