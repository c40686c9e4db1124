/*
 * Two responses exposing a Pdrp property: one holds the full ProjectDesignReviewPlan and the other
 * its ProjectDesignReviewPlanPublic form.
 */
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class PdrpApiResponseDto : ApiResponseDto
    {
        public ProjectDesignReviewPlan Pdrp { get; set; }
    }
    public class PublicPdrpApiResponseDto : ApiResponseDto
    {
        public ProjectDesignReviewPlanPublic Pdrp { get; set; }
    }
}
