/*
 * Declares the data-access contract for project documents in Cosmos DB. It covers point reads that
 * need both a project id and a partition id, listings scoped to owners, managers, auditors and
 * validators, a public projection, and create, edit and delete. Listings that take page and
 * pageSize return a Paginate wrapper; the others return a plain list.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Projects;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectContainerService
    {
        Task<PublicProject?> GetPublicProjectAsync(string projectId, string partitionId);
        Task<Project?> GetProjectAsync(string projectId, string partitionId);
        Task<List<Project>> GetAllProjectsAsync();
        Task<List<Project>> GetAllProjectsForProjectOwnerAsync(string projectOwnerId);
        Task<Paginate<Project>> GetAllProjectsForProjectManagerAsync(int page, int pageSize, string projectManagerId, List<IQueryParameter> queryParameters);
        /// <summary>
        /// Paged, filtered overload of the owner listing; the overload above takes only the owner
        /// id.
        /// </summary>
        Task<Paginate<Project>> GetAllProjectsForProjectOwnerAsync(int page, int pageSize, string projectOwnerId, List<IQueryParameter> queryParameters);
        Task<Paginate<Project>> GetAllProjectsForAuditorAsync(int page, int pageSize, string auditorId);
        Task<List<Project>> GetAllProjectsForValidatorAsync(string validatorId, List<IQueryParameter> queryParameters);
        Task<Paginate<ProjectShortWithStats>> GetProjectsAsync(int page, int pageSize, List<IQueryParameter> queryParameters);
        Task<List<ProjectShortWithStats>> GetProjectsShortWithStatsAsync(ProjectIdListQueryParameter projectIdListQueryParameter = null);
        Task<Project?> CreateProjectAsync(Project project);
        Task<bool> DeleteProjectAsync(string projectId, string partitionId);
        /// <summary>
        /// Returns a string rather than the edited project, unlike the other writes.
        /// </summary>
        Task<string> EditProjectAsync(Project project);
    }
}
