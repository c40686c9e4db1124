/*
 * Wraps a required Buyer under the lowercase property name buyer.
 */
using Zaldetor.Model.Users;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CreateBuyerHolderAddressApiRequestDto
    {
        public required Buyer buyer { get; set; }

    }
}
