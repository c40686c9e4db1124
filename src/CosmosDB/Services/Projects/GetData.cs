/*
 * Loads interest applications from the "InterestApplication" container, where buyer and
 * project-owner applications are stored together and told apart by their type field. Each method
 * runs a fixed, unparameterized query, drains every page into a list and keeps the order Cosmos
 * returns.
 */
using Zaldetor.Model.Applications.Interest;
using Microsoft.Azure.Cosmos;

namespace Zaldetor.CosmosDB.Services.Projects;

public class GetData : IGetData
{
    private readonly Container container;

    public GetData(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "InterestApplication");
    }

    public async Task<List<BuyerInterestApplication>> GetAllBuyerInterestApplication()
    {
        // The literal must match the stored type exactly; documents of other types are skipped,
        // and no partition key is given, so the query spans partitions.
        var query = container.GetItemQueryIterator<BuyerInterestApplication>(new QueryDefinition(query: "SELECT * FROM InterestApplication where InterestApplication.type='buyerInterestApplication'"));

        var results = new List<BuyerInterestApplication>();
        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }
    
    public async Task<List<ProjectOwnerInterestApplication>> GetAllProjectOwnerInterestApplication()
    {
        var query = container.GetItemQueryIterator<ProjectOwnerInterestApplication>(new QueryDefinition(query: "SELECT * FROM InterestApplication where InterestApplication.type='projectOwnerInterestApplication'"));

        var results = new List<ProjectOwnerInterestApplication>();
        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }
}
