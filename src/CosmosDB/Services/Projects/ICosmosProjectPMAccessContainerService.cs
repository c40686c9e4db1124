/*
 * Tracks project manager access records tying a manager id to a project id. They are queried by
 * manager, by project, or by id and partition id, and can be created and deleted.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Projects;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectPMAccessContainerService
    {
        Task<List<ProjectPMAccess>?> GetAllProjectPMAccessByPMIdAsync(string pmId, List<IQueryParameter> queryParameters);
        Task<ProjectPMAccess?> GetProjectPMAccessByPMIdAsync(string pmId, string projectId);
        /// <summary>
        /// Takes only a project id and no manager id, unlike the lookup above it.
        /// </summary>
        Task<ProjectPMAccess?> GetProjectPMAccessForManagerAsync(string projectId);
        Task<ProjectPMAccess?> GetProjectPMAccessAsync(string id, string partitionId);
        Task<List<ProjectPMAccess>?> GetAllProjectPMAccessByProjectIdAsync(string projectId, List<IQueryParameter> queryParameters);
        Task<ProjectPMAccess?> CreateProjectPMAccessAreaAsync(ProjectPMAccess projectPMAccess);
        Task<bool> DeleteProjectPMAccessAsync(string id, string partitionId);
    }
}
