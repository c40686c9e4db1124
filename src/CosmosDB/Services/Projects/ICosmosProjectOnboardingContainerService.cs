/*
 * Stores project interest notes in the same shape as the design review plan contract: create,
 * edit, delete, single-field patch and section edits. Lookups go by note id and partition id, or
 * by project and owner, with a public projection and a filtered list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public interface ICosmosProjectOnboardingContainerService
    {

        Task<ProjectInterestNote?> CreateAsync(ProjectInterestNote projectInterestNote);
        Task<bool> DeleteAsync(string pinId, string partitionId);
        Task<ProjectInterestNote?> EditAsync(ProjectInterestNote projectInterestNote);
        Task<ProjectInterestNote?> PatchFieldAsync(string id, string partitionId, ProjectAreaField field, int? index = default);

        /// <summary>
        /// Unlike the plan contract there is no int overload; section data is either a generic
        /// model or a string.
        /// </summary>
        Task<ProjectInterestNote?> EditAsync<T>(string pinId, string partitionId, T model, string section);
        Task<ProjectInterestNote?> EditAsync(string pinId, string partitionId, string data, string section);

        Task<ProjectInterestNote?> GetAsync(string pinId, string partitionId);
        Task<ProjectInterestNote?> GetForProjectAsync(string projectId, string projectOwnerId);
        Task<ProjectInterestNotePublic?> GetForPublicProjectAsync(string projectId, string projectOwnerId);
        Task<List<ProjectInterestNote>?> GetAllAsync(List<IQueryParameter> queryParameters);

    }
}
