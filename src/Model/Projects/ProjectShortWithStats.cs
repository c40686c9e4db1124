/*
 * Carries the project fields that a listing row needs: ids, title, address, owner, SDGs, both
 * statuses, the active flag and timestamps. It keeps no count fields and leaves out the validator,
 * reviewer, title components and pending flags of the full project.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// The short form of a project used in project listings.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class ProjectShortWithStats
    {
        public string Id { get; set; }

        public string ReadableId { get; set; }

        public string PartitionId { get; set; }

        public string Title { get; set; }

        public ProjectAddress Address { get; set; }

        public UserShort ProjectOwner { get; set; }

        public ProjectSdg ProjectSdg { get; set; }

        public string Status { get; set; }

        public string PeriodStatus { get; set; }

        public bool IsActive { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }
}
