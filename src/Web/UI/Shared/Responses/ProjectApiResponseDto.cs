/*
 * Responses for one Project and for a list of projects, each also carrying the inherited ErrorCode
 * and Message.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class ProjectApiResponseDto : ApiResponseDto
    {
        public Project Project { get; set; }
    }
    public class ProjectsApiResponseDto : ApiResponseDto
    {
        public List<Project> Projects { get; set; }
    }
}
