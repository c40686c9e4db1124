/*
 * Creates buyer and project owner interest applications one at a time. CreatePMAccess takes no
 * arguments and yields no result.
 */
using Zaldetor.Model.Applications.Interest;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ISeedData
    {
        Task<BuyerInterestApplication?> CreateBuyerInterestApplication(BuyerInterestApplication application);
        Task<ProjectOwnerInterestApplication?> CreateProjectOwnerInterestApplication(ProjectOwnerInterestApplication application);
        Task CreatePMAccess();
    }
}
