using Zaldetor.Web.UI.Shared.Responses.Base;
using Zaldetor.Model.MinsUnit;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class MinsUnitApiResponseDto, Response Dto for MinsUnit.
    /// </summary>
    public class MinsUnitApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or Sets MinsUnit.
        /// </summary>
        public MinsUnit MinsUnit { get; set; }
    }
}
