using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.CalibrationCertificates
{
    /// <summary>
    /// The calibration certificate of an instrument unit, kept on the unit document.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class CalibrationCertificate
    {
        public string CertificateId { get; set; }

        public string Id => CertificateId;

        public MinsUnit MinsUnit { get; set; }

        public string Certificate { get; set; }

        public long ProvidedOn { get; set; }

        public bool IsActive { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
