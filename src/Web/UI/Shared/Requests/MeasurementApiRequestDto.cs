/*
 * Wraps one required Measurement as a request body.
 */
using Zaldetor.Model.Measurements;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class MeasurementApiRequestDto
    {
        public required Measurement Measurement { get; set; }
    }
}
