using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class FilePathApiResponseDto.
    /// </summary>
    public class FilePathApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Path.
        /// </summary>
        public string Path { get; set; }
    }
}
