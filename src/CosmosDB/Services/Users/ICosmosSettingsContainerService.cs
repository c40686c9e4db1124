/*
 * Gets and sets username counters looked up by hash, and reads data quality management settings by
 * id; that read's return type is not nullable.
 */
using Zaldetor.Model.Misc;
using Zaldetor.Model.Settings;

namespace Zaldetor.CosmosDB.Services.Users
{
    public interface ICosmosSettingsContainerService
    {
        Task<UsernameCounter?> GetUsernameCounter(string hash);
        Task<UsernameCounter?> SetUsernameCounter(UsernameCounter usernameCounter);
        Task<DataQualityManagement> GetDataQualityManagementAsync(string id);
    }
}
