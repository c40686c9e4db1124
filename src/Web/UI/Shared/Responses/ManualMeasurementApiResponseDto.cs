using Zaldetor.Model.Measurements.ManualMeasurements;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class ManualMeasurementApiResponseDto.
    /// </summary>
    public class ManualMeasurementApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the ManualMeasurement.
        /// </summary>
        public ManualMeasurement ManualMeasurement { get; set; }
    }
}
