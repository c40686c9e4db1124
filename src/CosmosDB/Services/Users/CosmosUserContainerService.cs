/*
 * Stores, queries and updates user documents of several subtypes in the "User" container, where
 * each document's id is also its partition key. Point reads, creates, replaces, patches and
 * deletes address one user by id. List and email lookups build SQL text with named parameters and
 * read every result page into a list. Paged listing runs the filtered query with OFFSET/LIMIT,
 * then runs a COUNT query over the same filters to get the total. Edits load the stored document
 * first and copy across only chosen fields before replacing it.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Users;
using User = Zaldetor.Model.Users.User;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Users;

public class CosmosUserContainerService : ICosmosUserContainerService
{
    private readonly Container container;

    public CosmosUserContainerService(CosmosClient dbClient, string databaseName)
    {
        container = dbClient.GetContainer(databaseName, "User");
    }

    public async Task<T> GetUserAsync<T>(string id, bool checkForActive = true) where T : User
    {
        try
        {
            var response = await container.ReadItemAsync<T>(id, new PartitionKey(id));

            if (response.Resource is null)
            {
                return default;
            }


            // With checkForActive false, inactive users are returned too. EditUserAsync relies on
            // this so it can edit deactivated accounts.
            if (checkForActive && !response.Resource.IsActive)
            {
                return default;
            }

            return response.Resource;
        }
        catch (CosmosException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
        {
            return default;
        }
        catch (CosmosException)
        {
            throw;
        }
    }

    public async Task<Paginate<T>> GetUsersAsync<T>(List<IQueryParameter> queryParameters, int? page = null, int? pageSize = null) where T : User
    {
        var queryString = new StringBuilder("SELECT * FROM User as user");

        // Add custom query parameter to query

        if (queryParameters.Count > 0)
        {
            // Each parameter supplies its own condition text. The first is joined with WHERE and
            // the rest with AND, so an empty list gives an unfiltered query.
            queryString.Append($" WHERE {queryParameters[0].GetQuery()}");
            for (int i = 1; i < queryParameters.Count; i++)
            {
                queryString.Append($" AND {queryParameters[i].GetQuery()}");
            }
        }

        // Order list by UpdatedAt value (descending order)
        if (page.HasValue && pageSize.HasValue)
        {
            // Pages count from zero, so page 2 with pageSize 10 gives OFFSET 20 LIMIT 10. Without
            // both values, no ORDER BY or paging is added and all matching users are returned.
            int skip = page.Value * pageSize.Value;
            queryString.Append($" ORDER BY user.updatedAt DESC OFFSET {skip} LIMIT {pageSize.Value}");
        }

        var queryDefinition = new QueryDefinition(queryString.ToString());

        // Use every parameter value for query

        foreach (IQueryParameter parameter in queryParameters)
        {
            // Values are bound here, not placed in the text, so the names in each GetQuery string
            // must match the keys from GetParameters.
            foreach (var item in parameter.GetParameters())
            {
                queryDefinition.WithParameter(item.Key, item.Value);
            }
        }

        var query = container.GetItemQueryIterator<T>(queryDefinition);

        var results = new List<T>();

        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        // TotalCount stays 0 unless both paging values are given.
        var paginateUsers = new Paginate<T>() { Data = results, TotalCount = 0 };

        if (page.HasValue && pageSize.HasValue)
        {
            int skip = page.Value * pageSize.Value;

            // The count query reuses the same text. The SELECT is swapped for a COUNT, and the
            // paging suffix, rebuilt with the same skip, is removed. The total then covers every
            // filtered user, not just one page.
            queryString.Replace("SELECT * FROM User as user", "SELECT VALUE COUNT(1) FROM User as user");
            queryString.Replace($" ORDER BY user.updatedAt DESC OFFSET {skip} LIMIT {pageSize.Value}", string.Empty);

            // The text changed, so a fresh definition is built and all parameters are bound again.
            queryDefinition = new QueryDefinition(queryString.ToString());

            foreach (IQueryParameter parameter in queryParameters)
            {
                foreach (var item in parameter.GetParameters())
                {
                    queryDefinition.WithParameter(item.Key, item.Value);
                }
            }

            paginateUsers.TotalCount = await GetUsersCountAsync(queryDefinition);
        }

        return paginateUsers;
    }

    public async Task<List<T>> GetUsersByIdsAsync<T>(List<IQueryParameter> queryParameters) where T : User
    {
        var queryString = new StringBuilder("SELECT * FROM User as user ");

        var queryDefinition = DBServiceHelper.GetQueryDefinition(queryParameters, queryString);

        var query = container.GetItemQueryIterator<T>(queryDefinition);

        var results = new List<T>();

        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }

    public async Task<T> CreateUserAsync<T>(T user) where T : User
    {
        user.SetTrim();
        var response = await container.CreateItemAsync(user, new PartitionKey(user.Id));
        return response.Resource;
    }

    public async Task<T> EditUserAsync<T>(T user) where T : User
    {
        // Reads without the active check. A missing user makes the edit return null without
        // writing anything.
        var storedUser = await GetUserAsync<T>(user.Id, false);
        if (storedUser is null)
        {
            return default;
        }

        // Only these fields come from the incoming object. Everything else, such as IsActive,
        // keeps its stored value.
        storedUser.Name = user.Name;
        storedUser.Phone = user.Phone;
        storedUser.Email = user.Email;

        // Subtype fields are copied only when the incoming and stored objects are the same
        // subtype.
        if (user is Operator operatorUser && storedUser is Operator storedOperatorUser)
        {
            storedOperatorUser.ContractorOfficeId = operatorUser.ContractorOfficeId;
        }

        if (user is Contractor contractorUser && storedUser is Contractor storedContractorUser)
        {
            storedContractorUser.ContractorOfficeId = contractorUser.ContractorOfficeId;
        }

        if (user is Buyer buyerUser && storedUser is Buyer storedBuyerUser)
        {
            storedBuyerUser.Address = buyerUser.Address;
            storedBuyerUser.CompanyName = buyerUser.CompanyName;
            storedBuyerUser.Description = buyerUser.Description;
        }

        if (user is Administrator administratorUser && storedUser is Administrator storedAdministratorUser)
        {
            storedAdministratorUser.UnreadNotifications = administratorUser.UnreadNotifications;
        }

        storedUser.SetTrim();
        // UpdatedAt is refreshed on each edit, which moves the user up in the newest-first paged
        // listing.
        storedUser.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
        var response = await container.ReplaceItemAsync(storedUser, user.Id, new PartitionKey(user.Id));
        return response.Resource;
    }

    public async Task<bool> DeleteUserAsync<T>(string id) where T : User
    {
        try
        {
            // Any failure, including a missing id, is written to the console and reported as false
            // instead of being thrown.
            await container.DeleteItemAsync<T>(id, new PartitionKey(id));
            return true;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            return false;
        }
    }

    public async Task<T> ActivateUserAsync<T>(string id, bool activate) where T : User
    {
        try
        {
            // The paths use the camelCase JSON names also used in the queries, such as
            // user.updatedAt. Only these two properties change, and the full updated document is
            // returned.
            var patchOperations = new List<PatchOperation>()
            {
                PatchOperation.Replace("/isActive", activate),
                PatchOperation.Replace("/updatedAt", DateTime.UtcNow.ToUnixTimestamp())
            };

            var response = await container.PatchItemAsync<T>(id, new PartitionKey(id), patchOperations);

            return response.Resource;
        }
        catch (Exception ex)
        {
            // Any exception is written to the console, and the method returns null instead of
            // throwing.
            Console.WriteLine(ex);
            return default;
        }
    }

    public async Task<T> GetUserByEmailAsync<T>(string email, string username) where T : User
    {
        // Matches on both email and username. It returns the first collected match, or null when
        // none match.
        var queryString = new StringBuilder("SELECT * FROM User as user where user.email = @email and user.username = @username ");

        var queryDefinition = new QueryDefinition(queryString.ToString())
            .WithParameter("@email", email)
            .WithParameter("@username", username);

        var query = container.GetItemQueryIterator<T>(queryDefinition);

        var results = new List<T>();

        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results.FirstOrDefault();
    }

    public async Task<T> GetUserByEmailAsync<T>(string email) where T : User
    {
        // Matches on email alone and returns the first collected match, or null.
        var queryString = new StringBuilder("SELECT * FROM User as user where user.email = @email");

        var queryDefinition = new QueryDefinition(queryString.ToString())
            .WithParameter("@email", email);

        var query = container.GetItemQueryIterator<T>(queryDefinition);

        var results = new List<T>();

        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results.FirstOrDefault();
    }

    private async Task<int> GetUsersCountAsync(QueryDefinition queryDefinition)
    {
        var query = container.GetItemQueryIterator<int>(queryDefinition);

        int usersCount = 0;

        while (query.HasMoreResults)
        {
            var response = await query.ReadNextAsync();
            // A COUNT query yields a single value. Each page read overwrites usersCount, so the
            // result is the last page's first value, or 0 when that page is empty.
            usersCount = response.Resource.FirstOrDefault();
        }

        return usersCount;
    }
}
