using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Densitys
{
    /// <summary>
    /// The density meter of an instrument unit, kept on the unit document.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class DensityMeter
    {
        public string Id { get; set; }

        public MinsUnit.MinsUnit MinsUnit { get; set; }

        public string Model { get; set; }

        public string Serial { get; set; }

        public int Year { get; set; }

        public long LastCalibration { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
