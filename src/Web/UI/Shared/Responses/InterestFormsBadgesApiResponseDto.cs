using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class InterestFormsBadgesApiResponseDto.
    /// </summary>
    public class InterestFormsBadgesApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the CountInterestBuyers.
        /// </summary>
        public int CountInterestBuyers { get; set; }

        /// <summary>
        /// Gets or sets the CountInterestProjects.
        /// </summary>
        public int CountInterestProjects { get; set; }
    }
}
