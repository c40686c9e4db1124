using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.ProjectPeriods
{
    /// <summary>
    /// A design review plan listed on a project period, with its status.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectPeriodPdrp
    {
        public string PdrpId { get; set; }

        public string Status { get; set; }
    }
}
