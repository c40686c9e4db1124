/*
 * Declares asynchronous contractor office lookups, a filtered listing and a paged listing driven
 * by query parameter lists, and create, edit and activation changes that each return the resulting
 * office.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Model.Misc;
using System.Diagnostics.CodeAnalysis;

namespace Zaldetor.CosmosDB.Services.ContractorOffices
{
    public interface ICosmosContractorOfficeContainerService
    {
        Task<ContractorOffice> GetContractorOfficeAsync(string id);
        Task<List<ContractorOffice>> GetContractorOfficesAsync(List<IQueryParameter> queryParameters);
        /// <summary>
        /// Page and page size are nullable, so callers may leave either unset.
        /// </summary>
        Task<Paginate<ContractorOffice>> GetContractorOfficesPaginateAsync(List<IQueryParameter> queryParameters, int? page, int? pageSize);
        Task<ContractorOffice> CreateContractorOfficeAsync(ContractorOffice contractorOffice);
        Task<ContractorOffice> EditContractorOfficeAsync(ContractorOffice contractorOffice);
        Task<ContractorOffice> ActivateContractorOfficeAsync(string id, bool activate);
    }
}
