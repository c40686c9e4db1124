/*
 * Wraps a required Element plus an ElementMaintenance record that initializers may leave unset.
 */
using Zaldetor.Model.Elements;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveElementApiRequestDto
    {
        public required Element Element { get; set; }
        public ElementMaintenanceRecord ElementMaintenance { get; set; }
    }
}
