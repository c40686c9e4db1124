/*
 * Paged credit-claim query for a required UserId; Countries and SearchText are not required and
 * stay null if left unset.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CreditClaimsApiRequestDto
    {
        public required int Page { get; set; }
        public required int PageSize { get; set; }
        public required string UserId { get; set; }
        public List<string> Countries { get; set; }
        public string SearchText { get; set; }
    }
}
