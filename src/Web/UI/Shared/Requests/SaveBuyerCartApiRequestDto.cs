/*
 * Wraps one required BuyerCart as the body of a save request.
 */
using Zaldetor.Model.BuyerCarts;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveBuyerCartApiRequestDto
    {
        public required BuyerCart BuyerCart { get; set; }
    }
}
