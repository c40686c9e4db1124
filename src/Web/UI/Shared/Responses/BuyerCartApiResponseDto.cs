using Zaldetor.Model.BuyerCarts;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class BuyerCartApiResponseDto.
/// </summary>
public class BuyerCartApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the BuyerCart.
    /// </summary>
    public BuyerCart BuyerCart { get; set; } = new();
}
