using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class CopyPinPdrpApiResponseDto.
    /// </summary>
    public class CopyPinPdrpApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Files.
        /// </summary>
        public required Dictionary<string, string> Files { get; set; }
    }
}
