using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class GpsApiResponseDto.
    /// </summary>
    public class GpsApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the Gps.
        /// </summary>
        public Zaldetor.Model.MinsUnit.GPSs.GPS GPS { get; set; }
    }
}
