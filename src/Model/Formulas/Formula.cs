using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Formulas
{
    /// <summary>
    /// The formula of an instrument unit for one element, kept in the unit's formulas list.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Formula
    {
        public string Id { get; set; }

        public MinsUnit.MinsUnit MinsUnit { get; set; }

        public string Element { get; set; }

        public double Wp { get; set; }

        public double WpError { get; set; }

        public string BoardType { get; set; }

        public double Upper10cm { get; set; }

        public double Upper10cmError { get; set; }

        public double Upper30cm { get; set; }

        public double Upper30cmError { get; set; }

        public bool IsActive { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
