using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;


namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class FilesApiResponseDto.
/// </summary>
public class FilesApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the Files.
    /// </summary>
    public List<byte[]> Files { get; set; }
}
