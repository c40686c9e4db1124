/*
 * Declares asynchronous buyer interest application access: a paged, query-filtered listing, an
 * unfiltered full listing, lookup by id or by buyer, create, edit and a filtered count.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Misc;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosBuyerInterestApplicationContainerService
    {
        Task<Paginate<BuyerInterestApplication>> GetAllBuyerInterestApplicationAsync(List<IQueryParameter> queryParameters, int page, int pageSize);
        Task<List<BuyerInterestApplication>> GetAllBuyerInterestApplicationAsync();
        Task<BuyerInterestApplication> GetBuyerInterestApplicationAsync(string id);

        /// <summary>
        /// Lookup by buyer returns one application, not a list.
        /// </summary>
        Task<BuyerInterestApplication> GetBuyerInterestApplicationByBuyerIdAsync(string buyerId);

        Task<BuyerInterestApplication> CreateBuyerInterestApplicationAsync(BuyerInterestApplication interest);
        Task<BuyerInterestApplication> EditBuyerInterestApplicationAsync(BuyerInterestApplication interest);
        /// <summary>
        /// Takes the same query parameter list as the paged listing.
        /// </summary>
        Task<int> GetCountAsync(List<IQueryParameter> queryParameters);
    }
}
