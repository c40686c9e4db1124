using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.MinsUnit.GPSs
{
    /// <summary>
    /// The GPS device of an instrument unit, kept on the unit document.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class GPS
    {
        public string Id { get; set; }

        public MinsUnit MinsUnit { get; set; }

        public string Maker { get; set; }

        public string Model { get; set; }

        public string Serial { get; set; }

        public int Year { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
