using System.Collections.Generic;
using Zaldetor.Model.BuyerOrders;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class BuyerOrdersApiResponseDto.
/// </summary>
public class BuyerOrdersApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the BuyerOrders.
    /// </summary>
    public List<BuyerOrder> BuyerOrders { get; set; } = new();
}
