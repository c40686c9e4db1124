/*
 * Identifies a communication attachment to remove by ClaimId, Id and Path, all required, plus a
 * required IsAuditor flag.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class RemoveCommunicationAttachementApiRequestDto
    {
        public required string ClaimId { get; set; }
        public required string Id { get; set; }
        public required string Path { get; set; }
        public required bool IsAuditor { get; set; }
    }
}
