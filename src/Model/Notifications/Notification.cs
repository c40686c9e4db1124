using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Notifications
{
    /// <summary>
    /// A notification for one recipient, which is also its partition key.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Notification
    {
        public string Id { get; set; }

        public string Recipient { get; set; }

        public bool IsRead { get; set; }

        public long Created { get; set; }

        public long Updated { get; set; }
    }
}
