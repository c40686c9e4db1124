/*
 * Generic user store in which every method is constrained to User subtypes. It covers lookup by id
 * or email, filtered and optionally paged listing, lookup by an id list, create, edit, delete, and
 * activation toggling.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Users;

namespace Zaldetor.CosmosDB.Services.Users
{
    public interface ICosmosUserContainerService
    {
        Task<T?> GetUserAsync<T>(string id, bool checkForActive = true) where T : User;
        /// <summary>
        /// Page and pageSize default to null, yet the result is still a Paginate wrapper.
        /// </summary>
        Task<Paginate<T>> GetUsersAsync<T>(List<IQueryParameter> queryParameters, int? page = null, int? pageSize = null) where T : User;
        Task<List<T>> GetUsersByIdsAsync<T>(List<IQueryParameter> queryParameters) where T : User;
        Task<T?> CreateUserAsync<T>(T user) where T : User;
        Task<T?> EditUserAsync<T>(T user) where T : User;
        Task<bool> DeleteUserAsync<T>(string id) where T : User;
        Task<T?> ActivateUserAsync<T>(string id, bool activate) where T : User;
        Task<T?> GetUserByEmailAsync<T>(string email, string username) where T : User;
        Task<T?> GetUserByEmailAsync<T>(string email) where T : User;
    }
}
