/*
 * Holds a user account's identity, contact details, role and active flag. It has an update time
 * but no creation time, and everything is serialised in camelCase.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Users
{
    /// <summary>
    /// A user account; the user roles derive from it.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class User
    {
        public string Id { get; set; }

        public string Username { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        /// <summary>
        /// Role is a plain string, and nothing here limits its values.
        /// </summary>
        public string Role { get; set; }

        public bool IsActive { get; set; }

        public long UpdatedAt { get; set; }
    }
}
