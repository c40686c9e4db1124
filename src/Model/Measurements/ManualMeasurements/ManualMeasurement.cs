using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.Measurements.ManualMeasurements
{
    /// <summary>
    /// A measurement entered by hand by an operator for a field.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ManualMeasurement
    {
        public string Id { get; set; }

        public UserShort Operator { get; set; }

        public string FieldId { get; set; }

        public string FieldName { get; set; }

        public string Country { get; set; }

        public string Status { get; set; }

        public long UpdatedAt { get; set; }
    }
}
