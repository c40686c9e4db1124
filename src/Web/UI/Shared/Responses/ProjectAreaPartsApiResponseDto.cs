/*
 * Response carrying a list of ProjectAreaPart items plus the inherited error fields.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class ProjectAreaPartsApiResponseDto : ApiResponseDto
    {
        public List<ProjectAreaPart> ProjectAreaParts { get; set; }
    }
}
