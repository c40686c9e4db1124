using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class BuyerApiResponseDto.
    /// </summary>
    public class BuyerApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Buyer Interest Application.
        /// </summary>
        public Buyer BuyerInterestApplication { get; set; }

        /// <summary>
        /// Gets or sets the Principal Name.
        /// </summary>
        public string PrincipalName { get; set; }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        public string Password { get; set; }
    }
}
