/*
 * Response carrying one PublicProject under the property name Project.
 */
using Zaldetor.Model.Projects;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class PublicProjectApiResponseDto : ApiResponseDto
    {
        public PublicProject Project { get; set; }
    }
}
