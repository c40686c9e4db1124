using System.Collections.Generic;
using Zaldetor.Model.Measurements.ManualMeasurements;
using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class ManualMeasurementsApiResponseDto.
    /// </summary>
    public class ManualMeasurementsApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the ManualMeasurements.
        /// </summary>
        public List<ManualMeasurement> ManualMeasurements { get; set; }
    }
}
