using System.Collections.Generic;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class BuyerInterestApplicationsApiResponseDto.
    /// </summary>
    public class BuyerInterestApplicationsApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Buyer Interest Applications.
        /// </summary>
        public List<BuyerInterestApplication> BuyerInterestApplications { get; set; }

        /// <summary>
        /// Gets or sets the Total Count.
        /// </summary>
        public int TotalCount { get; set; }
    }
}
