using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class BuyerInterestApplicationApiResponseDto.
    /// </summary>
    public class BuyerInterestApplicationApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Buyer Interest Application.
        /// </summary>
        public BuyerInterestApplication BuyerInterestApplication { get; set; }
    }
}
