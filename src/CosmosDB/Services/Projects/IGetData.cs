/*
 * Reads every buyer interest application and every project owner interest application, with no
 * filtering or paging.
 */
using Zaldetor.Model.Applications.Interest;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface IGetData
    {
        Task<List<BuyerInterestApplication>> GetAllBuyerInterestApplication();
        Task<List<ProjectOwnerInterestApplication>> GetAllProjectOwnerInterestApplication();
    }
}
