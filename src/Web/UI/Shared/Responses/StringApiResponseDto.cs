using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class StringApiResponseDto.
    /// </summary>
    public class StringApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Content.
        /// </summary>
        public string Content { get; set; }
    }
}
