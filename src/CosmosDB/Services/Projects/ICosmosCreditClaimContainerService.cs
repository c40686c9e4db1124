/*
 * Declares asynchronous credit claim create and edit, paged and query-filtered listings, two of
 * them scoped to an auditor, and lookups by id, by project period or both.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.BuyerOrders;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.Misc;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosCreditClaimContainerService
    {
        Task<CreditClaim> CreateAsync(CreditClaim creditClaim);
        Task<CreditClaim> EditAsync(CreditClaim creditClaim);
        Task<Paginate<CreditClaim>> GetVCRUCreditClaimsAsync(int page, int pageSize, string auditorId, List<IQueryParameter> queryParameters);
        Task<Paginate<CreditClaim>> GetFCRUCreditClaimsAsync(int page, int pageSize, string auditorId, List<IQueryParameter> queryParameters);
        Task<Paginate<CreditClaim>> GetCreditClaimsAsync(int page, int pageSize, List<IQueryParameter> queryParameters);
        /// <summary>
        /// Single-claim fetches take id and period, id alone, or period alone, while the last
        /// method returns all claims for a period.
        /// </summary>
        Task<CreditClaim> GetCreditClaimAsync(string id, string projectPeriodId);
        Task<CreditClaim> GetCreditClaimByIdAsync(string id);
        Task<CreditClaim> GetCreditClaimByProjectPeriodAsync(string projectPeriodId);
        Task<List<CreditClaim>> GetCreditClaimsByProjectPeriodAsync(string projectPeriodId);
    }
}
