using System.Collections.Generic;
using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.Elements;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class ElementsApiResponseDto, Response Dto for Elements.
/// </summary>
public class ElementsApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or Sets List of Elements.
    /// </summary>
    public List<Element> Elements { get; set; }
}
