using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.ContractorOffices
{
    /// <summary>
    /// A contractor office that operators and contractors belong to.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ContractorOffice
    {
        public string Id { get; set; }

        public bool IsActive { get; set; }

        public long UpdatedAt { get; set; }
    }
}
