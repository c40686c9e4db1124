/*
 * Locates a communication by required ClaimId and CommunicationId, with an optional MessageId that
 * may be null.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class GetCommunicationApiRequestDto
    {
        public required string ClaimId { get; set; }
        public required string CommunicationId { get; set; }

        public string? MessageId { get; set; }
    }
}
