/*
 * Paging and filter request for buyer interest applications: Page and PageSize are required, while
 * SearchText and Country are optional.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class BuyerInterestApplicationsApiRequestDto
    {
        public required int Page { get; set; }
        public required int PageSize { get; set; }
        public string? SearchText { get; set; }
        public string? Country { get; set; }
    }
}
