/*
 * Holds a project's postal address as six free-text strings (two lines, city, state, country and
 * postal code) serialised with camelCase names. Nothing here checks or formats them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// The postal address of a project.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectAddress
    {
        public string Line1 { get; set; }

        public string Line2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string PostalCode { get; set; }
    }
}
