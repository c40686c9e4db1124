/*
 * Paged response of ProjectPeriodPublicShort items, exposed under a property named Projects, with
 * the inherited error fields.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses.ProjectResPeriod
{
    public class ProjectPeriodsPublicShortPaginateApiResponseDto : ApiResponseDto
    {
        public Paginate<ProjectPeriodPublicShort> Projects { get; set; }
    }
}
