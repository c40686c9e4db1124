using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class FileApiResponseDto.
    /// </summary>
    public class FileApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Content.
        /// </summary>
        public byte[] Content { get; set; }
    }
}
