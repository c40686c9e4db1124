using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.CalibrationCertificates
{
    /// <summary>
    /// A calibration certificate history record, its own document in the unit container.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class CalibrationCertificateMaintenanceRecord
    {
        public string Id { get; set; }

        public string MinsUnitId { get; set; }

        public string Certificate { get; set; }

        public string Type { get; set; } = "ccHistory";

        public long RecordedOn { get; set; }
    }
}
