/*
 * Describes a project: its ids, title and title components, address, owner, validator and
 * independent reviewer, SDGs, two status strings, active and pending flags, and timestamps.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Model.Users;

namespace Zaldetor.Model.Projects
{
    /// <summary>
    /// A project document, partitioned by its owner's id.
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(CamelCaseNamingStrategy))]
    public class Project
    {
        public string Id { get; set; }

        /// <summary>
        /// The example uses the owner's id here and the tests use a fresh id. A project read takes
        /// both Id and PartitionId.
        /// </summary>
        public string PartitionId { get; set; }

        public string ReadableId { get; set; }

        public string Title { get; set; }

        public TitleComponents TitleComponents { get; set; }

        public ProjectAddress Address { get; set; }

        public UserShort ProjectOwner { get; set; }

        public UserShort Validator { get; set; }

        public UserShort IndependentReviewer { get; set; }

        public ProjectSdg ProjectSdg { get; set; }

        public string Status { get; set; }

        public string PeriodStatus { get; set; }

        public bool IsActive { get; set; }

        public bool PendingScan { get; set; }

        public bool PendingComputation { get; set; }

        public long CreatedAt { get; set; }

        /// <summary>
        /// The measurement test expects this value to rise above its stored starting value after
        /// measurements of the project are written.
        /// </summary>
        public long UpdatedAt { get; set; }
    }
}
