/*
 * Request body naming one buyer interest application by an ApplicationId that may be null.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class BuyerInterestApplicationApiRequestDto
    {
        public string? ApplicationId { get; set; }
    }
}
