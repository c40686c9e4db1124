/*
 * Filter set for calibration histories: a MinsUnitId plus lists of DetectorIds, AreaElements and
 * FormulaElements, none of them marked required.
 */
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class CalibrationHistoriesApiRequestDto
    {
        public string MinsUnitId { get; set; }
        public List<string> DetectorIds { get; set; }
        public List<string> AreaElements { get; set; }
        public List<string> FormulaElements { get; set; }
    }
}
