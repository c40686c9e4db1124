/*
 * Identifies a buyer invoice by required Id and BuyerId, with a required HostUrl and an IsEnable
 * flag that defaults to false.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class BuyerInvoiceApiRequestDto
    {
        public required string Id { get; set; }
        public required string BuyerId { get; set; }
        public required string HostUrl { get; set; }
        public bool IsEnable { get; set; }
    }
}
