/*
 * Request to save a NeutronGenerator for a required MinsUnitId, with a generator maintenance
 * record that initializers may leave unset.
 */
using Zaldetor.Model.MinsUnit.Neutrons;
namespace Zaldetor.Web.UI.Shared.Requests
{
    public class SaveNeutronGeneratorApiRequestDto
    {
        public required NeutronGenerator NeutronGenerator { get; set; }
        public required string MinsUnitId { get; set; }
        public NeutronGeneratorMaintenanceRecord NeutronGeneratorMaintenance { get; set; }
    }
}
