/*
 * Filters users by the country in their address. It compares user.address.country with @country,
 * which GetParameters binds to the stored string.
 */
namespace Zaldetor.CosmosDB.Query.Users
{
    /// <summary>
    /// Attribute to control user fetch by country
    /// </summary>
    public class UserCountryQueryParameter : IQueryParameter
    {
        private readonly string country;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="country"></param>
        public UserCountryQueryParameter(string country)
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
            // Always returned, so an empty or null country is compared as a value rather than
            // skipped.
            return "user.address.country = @country";
        }
    }
}
