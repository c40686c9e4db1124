/*
 * Response listing ProjectPMAccess entries under ProjectPMs, plus the inherited error fields.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class ProjectPMAccessListApiResponseDto : ApiResponseDto
    {
        public List<ProjectPMAccess> ProjectPMs { get; set; }
    }
}
