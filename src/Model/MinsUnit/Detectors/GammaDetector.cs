/*
 * Describes one gamma detector: its name, active flag, board serial and type, detector number and
 * type, a free-form Parameters string, two peak values and timestamps. Every property is
 * serialised under its camelCase name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.Detectors
{
    /// <summary>
    /// A gamma detector of an instrument unit, kept in the unit's detectors list.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class GammaDetector
    {
        public string Id { get; set; }

        /// <summary>
        /// Points back to the owning unit. The tests read MinsUnit.Id after a detector read or
        /// listing and expect it to match the unit the detector was created under.
        /// </summary>
        public MinsUnit MinsUnit { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public string BoardSerialId { get; set; }

        public string BoardType { get; set; }

        public int DetectorNumber { get; set; }

        public string DetectorType { get; set; }

        public string Parameters { get; set; }

        public double FirstPeak { get; set; }

        public double SecondPeak { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
