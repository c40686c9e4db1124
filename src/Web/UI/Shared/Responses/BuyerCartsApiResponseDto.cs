using System.Collections.Generic;
using Zaldetor.Model.BuyerCarts;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class BuyerCartsApiResponseDto.
/// </summary>
public class BuyerCartsApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the List of BuyerCart.
    /// </summary>
    public List<BuyerCart> BuyerCarts { get; set; } = new();
}
