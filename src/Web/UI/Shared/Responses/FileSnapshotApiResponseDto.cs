using Zaldetor.Web.UI.Shared.Model;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class FileSnapshotApiResponseDto.
    /// </summary>
    public class FileSnapshotApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the File Versioned.
        /// </summary>
        public BlobVersioned File { get; set; }
    }
}
