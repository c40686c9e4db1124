using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Users
{
    /// <summary>
    /// A user who is an administrator.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Administrator : User
    {
        public int UnreadNotifications { get; set; }
    }
}
