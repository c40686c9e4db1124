/*
 * Response carrying one ProjectPeriod plus the inherited ErrorCode and Message.
 */
using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class ProjectPeriodApiResponseDto : ApiResponseDto
    {
        public ProjectPeriod ProjectPeriod { get; set; }
    }
}
