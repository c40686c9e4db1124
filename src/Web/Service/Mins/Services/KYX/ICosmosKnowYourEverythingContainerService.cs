/*
 * Creates, fetches by id alone and edits know-your-everything records; every call yields a
 * nullable record that callers must check.
 */
using Zaldetor.Model.Models.KYX;

namespace Zaldetor.Web.Service.Mins.Services.KYX
{
    public interface ICosmosKnowYourEverythingContainerService
    {
        Task<KnowYourEverything?> CreateKnowYourEverythingAsync(KnowYourEverything knowYourEverything);
        Task<KnowYourEverything?> GetKnowYourEverythingAsync(string id);
        Task<KnowYourEverything?> EditKnowYourEverythingAsync(KnowYourEverything knowYourEverything);
    }
}
