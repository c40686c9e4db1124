using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class ElementApiResponseDto.
    /// </summary>
    public class ElementApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Element.
        /// </summary>
        public Zaldetor.Model.Elements.Element Element { get; set; }
    }
}
