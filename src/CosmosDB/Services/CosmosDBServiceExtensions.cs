/*
 * Registers a single CosmosDBService in dependency injection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Zaldetor.CosmosDB.Services
{
    public static class CosmosDBServiceExtensions
    {
        public static IServiceCollection AddComosDB(this IServiceCollection services, string dbName, string dbEndpoint) {
            // The client is built right away, so empty settings throw at registration. The
            // registration is keyed by ICosmosDBService, the factory's return type.
            services.AddSingleton(CosmosDBService.InitializeCosmosClientInstance(dbName, dbEndpoint));
            return services;
        }
    }
}
