using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>

/// Class FilePinApiResponseDto.

/// </summary>

public class FilePinApiResponseDto : ApiResponseDto
{
    /// <summary>

    /// Gets or sets the Content.

    /// </summary>

    public byte[] Content { get; set; }

    /// <summary>

    /// Gets or sets the ContentRegistry.

    /// </summary>

    public byte[] ContentRegistry { get; set; }
}
