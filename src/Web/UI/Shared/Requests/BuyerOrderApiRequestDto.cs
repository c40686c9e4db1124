/*
 * Wraps a required BuyerOrder together with the required HostUrl string sent alongside it.
 */
using Zaldetor.Model.BuyerOrders;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class BuyerOrderApiRequestDto
    {
        public required BuyerOrder BuyerOrder { get; set; }
        public required string HostUrl { get; set; }
    }
}
