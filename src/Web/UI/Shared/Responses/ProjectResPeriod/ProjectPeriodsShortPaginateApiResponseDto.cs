/*
 * Paged response of ProjectPeriodShort items, held under a property named Projects, with the
 * inherited error fields.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses.ProjectResPeriod
{
    public class ProjectPeriodsShortPaginateApiResponseDto : ApiResponseDto
    {
        public Paginate<ProjectPeriodShort> Projects { get; set; }
    }
}
