/*
 * Declares asynchronous project area creation returning a string, listing per project and
 * partition, and deletion that reports success as a bool.
 */
using Zaldetor.Model.Projects;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectAreaContainerService
    {
        Task<string> CreateProjectAreaAsync(ProjectAreaPart projectArea, string partitionId);
        Task<List<ProjectAreaPart>> GetProjectAreasForProjectAsync(string projectId, string partitionId);
        Task<bool> DeleteProjectAreaAsync(string id, string partitionId);
    }
}
