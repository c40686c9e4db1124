/*
 * Declares asynchronous carbon intensity score storage grouped by a pdrpId: create, edit, list,
 * paged list, single fetch and removal.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.Models.Projects.PDRP;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosCarbonIntensityScoreContainerService
    {
        Task<CarbonIntensityScore> CreateAsync(CarbonIntensityScore carbonIntensityScore);
        Task<List<CarbonIntensityScore>> GetListAsync(string pdrpId);
        /// <summary>
        /// Removal and fetch need the product name together with the id and pdrpId.
        /// </summary>
        Task<bool> RemoveItemAsync(string id, string pdrpId, string productName);
        Task<CarbonIntensityScore> GetAsync(string id, string pdrpId, string productName);
        Task<Paginate<CarbonIntensityScore>> GetCISsAsync(int page, int pageSize, string pdrpId);
        Task<CarbonIntensityScore> EditAsync(CarbonIntensityScore carbonIntensityScore);
    }
}
