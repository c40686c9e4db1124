/*
 * Checks that AddComosDB rejects an empty database name with an ArgumentException, even when an
 * endpoint is given.
 */
using Microsoft.Extensions.DependencyInjection;
using Zaldetor.CosmosDB.Services;
using Xunit;

namespace Zaldetor.Tests;

public class RegistrationTests
{
    [Theory]
    [InlineData("", "http://127.0.0.1:8081/")]
    public void AddComosDBRefusesEmptySettings(string dbName, string endpoint)
    {
        Assert.Throws<ArgumentException>(() => new ServiceCollection().AddComosDB(dbName, endpoint));
    }
}
