/*
 * Manages project periods: an unfiltered full list, point reads by id and partition id, lookups by
 * period id, project id or owner id, create, edit and delete, and two paged listings returning
 * short and public short projections.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Misc;
using Zaldetor.Model.ProjectPeriods;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectPeriodContainerService
    {
        Task<List<ProjectPeriod>> GetAllAsync();
        Task<ProjectPeriod?> GetAsync(string id, string partitionId);
        Task<ProjectPeriod?> CreateProjectPeriodAsync(ProjectPeriod projectPeriod);
        /// <summary>
        /// Takes a project id as its second argument, where GetAsync takes a partition id.
        /// </summary>
        Task<bool> DeleteProjectPeriodAsync(string id, string projectId);
        Task<ProjectPeriod?> GetProjectPeriodByIdAsync(string projectPeriodId);
        Task<ProjectPeriod?> GetProjectPeriodAsync(string projectId);
        Task<ProjectPeriod?> EditProjectPeriodAsync(ProjectPeriod projectPeriod);
        Task<ProjectPeriod?> GetProjectPeriodByOwnerIdAsync(string projectOwnerId);
        Task<Paginate<ProjectPeriodShort>> GetProjectPeriodListAsync(int page, int pageSize, List<IQueryParameter> queryParameters);
        Task<Paginate<ProjectPeriodPublicShort>> GetPublicProjectPeriodListAsync(int page, int pageSize, List<IQueryParameter> queryParameters);
    }
}
