using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.CreditClaims.Communication
{
    /// <summary>
    /// A communication about a credit claim between an auditor and a program manager, with its messages.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class AuditorCommunication
    {
        public string Id { get; set; }

        public CreditClaim Claim { get; set; }

        public UserShort Auditor { get; set; }

        public UserShort ProgramManager { get; set; }

        public bool IsDraft { get; set; }

        public List<Message> Messages { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
