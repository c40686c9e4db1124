/*
 * Paged credit-claim query keyed by a required Type string rather than a user, with optional
 * Countries and SearchText filters.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CreditClaimsPaginateApiRequestDto
    {
        public required string Type { get; set; }
        public required int Page { get; set; }
        public required int PageSize { get; set; }
        public List<string> Countries { get; set; }
        public string SearchText { get; set; }
    }
}
