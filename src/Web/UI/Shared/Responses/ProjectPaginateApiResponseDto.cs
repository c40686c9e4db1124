/*
 * Paged project responses: both wrap a Paginate under a property named Projects, one holding full
 * Project items and the other ProjectShortWithStats items.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class ProjectsPaginateApiResponseDto : ApiResponseDto
    {
        public Paginate<Project> Projects { get; set; }
    }
    public class ProjectsShortPaginateApiResponseDto : ApiResponseDto
    {
        public Paginate<ProjectShortWithStats> Projects { get; set; }
    }
}
