using Microsoft.Extensions.DependencyInjection;
using Zaldetor.CosmosDB.Services;

namespace Zaldetor.Tests;

/// <summary>
/// The data layer as a host reaches it, on the stand-in that with-cosmos.sh starts.
/// </summary>
public static class Cosmos
{
    private static readonly Lazy<ICosmosDBService> service = new(() => new ServiceCollection()
        .AddComosDB(Environment.GetEnvironmentVariable("COSMOS_DATABASE") ?? "", Environment.GetEnvironmentVariable("COSMOS_ENDPOINT") ?? "")
        .BuildServiceProvider()
        .GetRequiredService<ICosmosDBService>());

    public static ICosmosDBService Service => service.Value;

    public static string NewId() => Guid.NewGuid().ToString("N");
}
