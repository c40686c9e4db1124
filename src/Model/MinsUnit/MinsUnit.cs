/*
 * Models a unit document as one record with an id pair, a Type tag, a name, three lists of parts
 * (gamma detectors, formulas, area calculations) and single calibration, GPS, neutron detector,
 * neutron generator and density meter parts, plus timestamps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.AreaCalculations;
using Zaldetor.Model.Densitys;
using Zaldetor.Model.Formulas;
using Zaldetor.Model.MinsUnit.CalibrationCertificates;
using Zaldetor.Model.MinsUnit.Detectors;
using Zaldetor.Model.MinsUnit.GPSs;
using Zaldetor.Model.MinsUnit.Neutrons;

namespace Zaldetor.Model.MinsUnit
{
    /// <summary>
    /// An instrument unit document with its detectors, formulas, area calculations and parts.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class MinsUnit
    {
        public string Id { get; set; }

        /// <summary>
        /// The tests create each unit with MinsUnitId equal to Id.
        /// </summary>
        public string MinsUnitId { get; set; }

        /// <summary>
        /// Defaults to "minsUnit", so every newly constructed unit carries this tag without the
        /// caller setting it.
        /// </summary>
        public string Type { get; set; } = "minsUnit";

        public string Name { get; set; }

        /// <summary>
        /// The three lists start empty rather than null, so parts can be added to a fresh unit
        /// directly.
        /// </summary>
        public List<GammaDetector> Detectors { get; set; } = new();

        public List<Formula> Formulas { get; set; } = new();

        public List<AreaCalculation> AreaCalculations { get; set; } = new();

        /// <summary>
        /// Serialised under the name "calibration" instead of the camelCase property name.
        /// </summary>
        [JsonProperty("calibration")]
        public CalibrationCertificate CalibrationCertificate { get; set; }

        public GPS GPS { get; set; }

        public NeutronDetector NeutronDetector { get; set; }

        public NeutronGenerator NeutronGenerator { get; set; }

        public DensityMeter DensityMeter { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
