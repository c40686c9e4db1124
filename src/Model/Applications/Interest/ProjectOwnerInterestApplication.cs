using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zaldetor.Model.Applications.Interest
{
    /// <summary>
    /// A project owner's interest application, made of owner, description, address and area sections.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectOwnerInterestApplication
    {
        /// <summary>
        /// Status values of an application; a new one starts as Pending.
        /// </summary>
        public static class Statuses
        {
            public const string Pending = "pending";
        }

        public string Id { get; set; }

        public string Type { get; set; } = "projectOwnerInterestApplication";

        public string Status { get; set; }

        public bool IsActive { get; set; }

        public ProjectOwnerSection ProjectOwner { get; set; }

        public ProjectDescriptionSection ProjectDescription { get; set; }

        public ProjectAddressSection ProjectAddress { get; set; }

        public ProjectAreaSection ProjectArea { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
