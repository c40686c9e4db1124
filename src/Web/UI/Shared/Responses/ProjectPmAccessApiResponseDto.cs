/*
 * Response for one ProjectPMAccess with a Messages list that starts empty, so entries can be added
 * without a null check.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class ProjectPmAccessApiResponseDto : ApiResponseDto
    {
        public ProjectPMAccess ProjectPMAccess { get; set; }
        public List<MessageApiResponseDto> Messages { get; set; } = new List<MessageApiResponseDto>();
    }
}
