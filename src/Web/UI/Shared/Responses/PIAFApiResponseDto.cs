/*
 * Response shapes for project owner interest applications: a single application, a pending list
 * with a TotalCount, and a submit result.
 */
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Web.UI.Shared.Responses.Base;
namespace Zaldetor.Web.UI.Shared.Responses
{
    public class PIAFApiResponseDto : ApiResponseDto
    {
        public ProjectOwnerInterestApplication PIAF { get; set; }
    }
    public class PIAFsSeparatedApiResponseDto : ApiResponseDto
    {
        public List<ProjectOwnerInterestApplication> PIAFsPending { get; set; }
        public int TotalCount { get; set; }
    }
    public class PIAFSubmitApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Starts as an empty list, so callers can add messages without a null check.
        /// </summary>
        public List<MessageApiResponseDto> Messages { get; set; } = new List<MessageApiResponseDto>();
        /// <summary>
        /// Raw bytes that stay null unless set.
        /// </summary>
        public byte[] CredentialsFile { get; set; }
    }
}
