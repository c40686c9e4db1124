using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// The area section of an interest note or a design review plan, made of fields.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectArea
    {
        public List<ProjectAreaField> Fields { get; set; } = new();
    }
}
