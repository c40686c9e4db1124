/*
 * Wraps a required MinsUnit and a MinsUnitMaintenance record that initializers may omit.
 */
using Zaldetor.Model.MinsUnit;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveMinsUnitApiRequestDto
    {
        public required MinsUnit MinsUnit { get; set; }
        public MinsUnitMaintenanceRecord MinsUnitMaintenance { get; set; }
    }
}
