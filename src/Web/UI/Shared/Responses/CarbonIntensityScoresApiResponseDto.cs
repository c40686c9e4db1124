/*
 * Response carrying a list of CarbonIntensityScore items; the paginated subclass inherits that
 * list and the error fields and adds a TotalCount.
 */
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class CarbonIntensityScoresApiResponseDto : ApiResponseDto
    {
        public List<CarbonIntensityScore> CarbonIntensityScores { get; set; }
    }
    public class CISPaginateApiResponseDto : CarbonIntensityScoresApiResponseDto
    {
        public int TotalCount { get; set; }
    }
}
