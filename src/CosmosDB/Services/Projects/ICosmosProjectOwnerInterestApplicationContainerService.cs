/*
 * Manages project owner interest applications: a paged filtered listing, lookup by id alone,
 * create, edit, and a count under the same filters.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Misc;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectOwnerInterestApplicationContainerService
    {
        Task<Paginate<ProjectOwnerInterestApplication>> GetAllProjectOwnerInterestApplicationAsync(List<IQueryParameter> queryParameters, int page, int pageSize);
        Task<ProjectOwnerInterestApplication?> GetProjectOwnerInterestApplicationAsync(string id);
        Task<ProjectOwnerInterestApplication?> CreateProjectOwnerInterestApplicationAsync(ProjectOwnerInterestApplication interest);
        /// <summary>
        /// Returns a Cosmos TransactionalBatch instead of awaiting a write, so the caller can add
        /// operations to it and must execute the batch before anything is stored.
        /// </summary>
        TransactionalBatch CreateProjectOwnerInterestApplicationBatch(ProjectOwnerInterestApplication interest);
        Task<ProjectOwnerInterestApplication?> EditProjectOwnerInterestApplicationAsync(ProjectOwnerInterestApplication interest);
        Task<int> GetCountAsync(List<IQueryParameter> queryParameters);
    }
}
