using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Misc;

namespace Zaldetor.CosmosDB.Services.CreditClaims.Communication
{
    /// <summary>
    /// Communications belong to a credit claim, and the claim id is passed with the communication
    /// id on single reads and deletes.
    /// </summary>
    public interface ICosmosAuditorCommunicationContainerService
    {
        /// <summary>
        /// includeDrafts defaults to true, which adds no draft filter, so drafts and sent messages
        /// both come back; false returns sent ones only.
        /// </summary>
        Task<List<AuditorCommunication>> GetCommunicationsAsync(string claimId, bool includeDrafts = true);
        Task<List<AuditorCommunication>> GetCommunicationsAsync(string auditorId);
        Task<List<AuditorCommunication>> GetCommunicationsByPMAsync(string programManagerId);
        Task<Paginate<AuditorCommunication>> GetCommunicationsAsync(int page, int pageSize, string claimId, bool includeDrafts = true);
        /// <summary>
        /// messageId is optional and defaults to null, which leaves the lookup to claim and
        /// communication id alone.
        /// </summary>
        Task<AuditorCommunication> GetCommunicationAsync(string claimId, string communicationId, string messageId = null);
        Task<AuditorCommunication> CreateAsync(AuditorCommunication communication);
        Task<AuditorCommunication> DeleteAsync(string id, string claimId);
        Task<AuditorCommunication> EditAsync(AuditorCommunication communication);
    }
}
