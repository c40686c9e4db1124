/*
 * Required Id, FieldName, list of MeasurementPart entries and IsManual flag that together describe
 * which measurement data to download.
 */
using Zaldetor.Model.Measurements;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class DownloadMeasurementDataApiRequestDto
    {
        public required string Id { get; set; }
        public required string FieldName { get; set; }
        public required List<MeasurementPart> Parts { get; set; }
        public required bool IsManual { get; set; }
    }
}
