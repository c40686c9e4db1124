using Zaldetor.Web.UI.Shared.Responses.Base;

namespace Zaldetor.Web.UI.Shared.Responses
{
    /// <summary>
    /// Class AreaCalculationApiResponseDto.
    /// </summary>
    public class AreaCalculationApiResponseDto : ApiResponseDto
    {
        /// <summary>
        /// Gets or sets the AreaCalculation.
        /// </summary>
        public Zaldetor.Model.AreaCalculations.AreaCalculation AreaCalculation { get; set; }
    }
}
