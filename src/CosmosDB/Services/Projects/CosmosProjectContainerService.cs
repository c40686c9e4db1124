/*
 * Reads, lists, pages, creates, edits and deletes project documents in the Cosmos DB container
 * "Project", through one Container handle that the constructor sets and every method shares.
 * Listing methods build SQL text in a StringBuilder, append filter fragments from IQueryParameter
 * objects with AND, bind their named parameters, and drain the feed iterator into a list. Paged
 * listings then rewrite the same builder into a COUNT(1) query by swapping the SELECT clause and
 * deleting the ORDER BY/OFFSET/LIMIT suffix, and GetProjectsCountAsync reads that number. The
 * manager listing first reads project ids from the sibling "ProjectPMAccess" container.
 */
using System;
using Microsoft.Azure.Cosmos;
using System.Threading.Tasks;
using System.Collections.Generic;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Projects;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.CosmosDB.Extensions;
using System.Text;
using System.Linq;

namespace Zaldetor.CosmosDB.Services.Projects;


/// <inheritdoc cref="ICosmosProjectContainerService" />
public class CosmosProjectContainerService : ICosmosProjectContainerService
{
    /// <summary>
    /// Assigned once in the constructor and never reassigned; every read, query and write in this
    /// class goes through it, and the manager listing reaches the access container through its
    /// Database.
    /// </summary>
    private readonly Container container;

    public CosmosProjectContainerService(CosmosClient dbClient, string databaseName)
    {
        // GetContainer only builds a client-side reference, so a wrong database or container name
        // surfaces on the first operation, not here.
        container = dbClient.GetContainer(databaseName, "Project");
    }

    public async Task<Project> GetProjectAsync(string projectId, string partitionId)
    {
        // Point read by id and partition key; a missing item raises a CosmosException with
        // NotFound rather than returning null.
        var response = await container.ReadItemAsync<Project>(
            id: projectId,
            partitionKey: new PartitionKey(partitionId)
        );
        return response.Resource;
    }

    public async Task<List<Project>> GetAllProjectsAsync()
    {
            // No partition key is given, so this query runs across every partition of the
            // container.
            var query = container.GetItemQueryIterator<Project>(new QueryDefinition("SELECT * FROM Project"));

            var results = new List<Project>();
            while (query.HasMoreResults) {
                    var response = await query.ReadNextAsync();
                    // Projects with a null or empty Title are dropped on the client after each
                    // page arrives, so the result can be shorter than what the server returned.
                    results.AddRange(response.ToList().Where(p => !string.IsNullOrEmpty(p.Title)));
            }

            return results;
    }

    public async Task<List<Project>> GetAllProjectsForProjectOwnerAsync(string projectOwnerId)
    {
            
        // Limited to one owner's partition through partitionId and ordered newest update first;
        // the same Title filter is applied after each page.
        var query = container.GetItemQueryIterator<Project>(
            new QueryDefinition("SELECT * FROM Project WHERE Project.partitionId = @partitionId ORDER BY Project.updatedAt DESC")
                .WithParameter("@partitionId", projectOwnerId)
        );

        var results = new List<Project>();
        while (query.HasMoreResults) {
            var response = await query.ReadNextAsync();
            results.AddRange(response.ToList().Where(p => !string.IsNullOrEmpty(p.Title)));
        }

        return results;
    }

    /// <summary>
    /// Page is zero-based and returns only active projects with no type field, as the
    /// ProjectShortWithStats projection; TotalCount counts every match, not just this page.
    /// </summary>
    public async Task<Paginate<ProjectShortWithStats>> GetProjectsAsync(int page, int pageSize, List<IQueryParameter> queryParameters)
    {
        // Held in a variable because the count step later replaces exactly this text, so the two
        // must stay identical.
        string initQuery = "SELECT projects.id, projects.readableId, projects.partitionId, projects.title, projects.address, projects.projectOwner, projects.projectSdg, projects.status, projects.periodStatus, projects.isActive, projects.createdAt,projects.updatedAt FROM Project as projects WHERE projects.isActive = @isActive AND NOT IS_DEFINED(projects.type)";

        var queryString = new StringBuilder(initQuery); 

        // Loop through the query parameters and append them to the query string
        if (queryParameters.Count > 0)
        {
            for (int i = 0; i < queryParameters.Count; i++)
            {
                string queryValue = queryParameters[i].GetQuery();
                if (!string.IsNullOrEmpty(queryValue))
                {
                    // Each non-empty fragment is joined with AND after the base conditions;
                    // fragments with empty text are left out of the SQL.
                    queryString.Append(" AND ").Append(queryValue);
                }
            }
        }

        // Example: page 2 with pageSize 10 gives offset 20, so the query returns items 21 to 30 in
        // updatedAt order.
        int offset = page * pageSize;
        queryString.Append($" ORDER BY projects.updatedAt DESC OFFSET {offset} LIMIT {pageSize}");

        // Add the query parameters to the query
        var query = new QueryDefinition(queryString.ToString())
            .WithParameter("@isActive", true);

        foreach (var queryParameter in queryParameters)
        {
            foreach (var parameter in queryParameter.GetParameters())
            {
                // Parameters are bound for every query parameter in the list, not only for those
                // whose fragment was appended.
                query.WithParameter(parameter.Key, parameter.Value);
            }
        }

        var feedIterator = container.GetItemQueryIterator<ProjectShortWithStats>(query);

        var results = new List<ProjectShortWithStats>();
        // Even with LIMIT the server may split the result over several responses, so the loop
        // reads until HasMoreResults is false.
        while (feedIterator.HasMoreResults)
        {
            var response = await feedIterator.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        Paginate<ProjectShortWithStats> paginateProjects = new Paginate<ProjectShortWithStats>
        {
            Data = results
        };

        // Turns the projection into SELECT VALUE COUNT(1), so the query returns a bare number; for
        // example "SELECT projects.id, ... WHERE ... AND <filter> ORDER BY ... OFFSET 20 LIMIT 10"
        // becomes "SELECT VALUE COUNT(1) FROM ... WHERE ... AND <filter>".
        queryString.Replace(initQuery, "SELECT VALUE COUNT(1) FROM Project as projects WHERE projects.isActive = @isActive AND NOT IS_DEFINED(projects.type)");
        // The suffix is rebuilt from the same offset and pageSize so the text matches exactly and
        // is removed, making the count cover all matches rather than one page.
        queryString.Replace($" ORDER BY projects.updatedAt DESC OFFSET {offset} LIMIT {pageSize}", string.Empty);

         // Add the query parameters to the query
        query = new QueryDefinition(queryString.ToString())
            .WithParameter("@isActive", true);
        // The count query is a new QueryDefinition, so @isActive and every filter parameter must
        // be bound again here.
        foreach (var queryParameter in queryParameters)
        {
            foreach (var parameter in queryParameter.GetParameters())
            {
                query.WithParameter(parameter.Key, parameter.Value);
            }
        }
        // The count runs after the page query, as a second round trip to the container.
        paginateProjects.TotalCount = await GetProjectsCountAsync(query);

        return paginateProjects;
    }

    public async Task<Paginate<Project>> GetAllProjectsForProjectManagerAsync(int page, int pageSize, string projectManagerId, List<IQueryParameter> queryParameters)
    {
        // With no manager id no query runs and a new, unfilled Paginate is returned.
        if (string.IsNullOrEmpty(projectManagerId)) return new Paginate<Project>();

        // Projects store no manager; the manager's access records in ProjectPMAccess name the
        // projects this listing may return.
        var managerProjects = new List<string>();
        // SELECT VALUE yields plain id strings, which is why the iterator is typed as string.
        var accessIterator = container.Database.GetContainer("ProjectPMAccess").GetItemQueryIterator<string>(
            new QueryDefinition("SELECT VALUE access.projectId FROM ProjectPMAccess as access WHERE access.pmId = @projectManagerId")
                .WithParameter("@projectManagerId", projectManagerId));
        while (accessIterator.HasMoreResults)
        {
            managerProjects.AddRange(await accessIterator.ReadNextAsync());
        }

        // ARRAY_CONTAINS checks each project id against the bound id list; if the manager has no
        // access records the list is empty and no project matches.
        var queryString = new StringBuilder("SELECT * FROM Project as projects WHERE projects.isActive = @isActive AND NOT IS_DEFINED(projects.type) AND ARRAY_CONTAINS(@managerProjects, projects.id)");

        // Loop through the query parameters and append them to the query string
        foreach (var queryParameter in queryParameters.Where(p => !string.IsNullOrEmpty(p.GetQuery())))
        {
            // Filters come after the base conditions, so the count step below can replace the
            // leading SELECT without touching them.
            queryString.Append(" AND ").Append(queryParameter.GetQuery());
        }

        int offset = page * pageSize;
        queryString.Append($" ORDER BY projects.updatedAt DESC OFFSET {offset} LIMIT {pageSize}");

        // Add the query parameters to the query
        var query = new QueryDefinition(queryString.ToString())
            .WithParameter("@isActive", true)
            .WithParameter("@managerProjects", managerProjects);

        foreach (var queryParameter in queryParameters)
        {
            foreach (var parameter in queryParameter.GetParameters())
            {
                query.WithParameter(parameter.Key, parameter.Value);
            }
        }

        var feedIterator = container.GetItemQueryIterator<Project>(query);

        var results = new List<Project>();
        while (feedIterator.HasMoreResults)
        {
            var response = await feedIterator.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        Paginate<Project> paginateProjects = new Paginate<Project>();
        paginateProjects.Data = results;

        // Only the SELECT prefix changes, so the active, type and manager-list conditions and all
        // filters carry over into the count.
        queryString.Replace("SELECT * FROM Project as projects", "SELECT VALUE COUNT(1) FROM Project as projects");
        queryString.Replace($" ORDER BY projects.updatedAt DESC OFFSET {offset} LIMIT {pageSize}", string.Empty);

        // Add the query parameters to the query
        query = new QueryDefinition(queryString.ToString())
            .WithParameter("@isActive", true)
            .WithParameter("@managerProjects", managerProjects);
        foreach (var queryParameter in queryParameters)
        {
            foreach (var parameter in queryParameter.GetParameters())
            {
                query.WithParameter(parameter.Key, parameter.Value);
            }
        }
        // Same count helper as the other paged listings; @managerProjects is bound again on the
        // new definition above.
        paginateProjects.TotalCount = await GetProjectsCountAsync(query);

        return paginateProjects;
    }

    public async Task<Paginate<Project>> GetAllProjectsForProjectOwnerAsync(int page, int pageSize, string projectOwnerId, List<IQueryParameter> queryParameters)
    {
        // With no owner id no query runs and a new, unfilled Paginate is returned.
        if (string.IsNullOrEmpty(projectOwnerId)) return new Paginate<Project>();

        // Unlike the manager listing there is no isActive condition, so inactive projects in the
        // owner's partition are listed and counted too.
        var queryString = new StringBuilder("SELECT * FROM Project as projects WHERE projects.partitionId = @partitionId AND NOT IS_DEFINED(projects.type)");

        // Loop through the query parameters and append them to the query string
        foreach (var queryParameter in queryParameters.Where(p => !string.IsNullOrEmpty(p.GetQuery())))
        {
            queryString.Append(" AND ").Append(queryParameter.GetQuery());
        }

        int offset = page * pageSize;
        // Same zero-based paging as the other listings: offset is page times pageSize.
        queryString.Append($" ORDER BY projects.updatedAt DESC OFFSET {offset} LIMIT {pageSize}");

        // Add the query parameters to the query
        var query = new QueryDefinition(queryString.ToString())
            .WithParameter("@partitionId", projectOwnerId);

        foreach (var queryParameter in queryParameters)
        {
            foreach (var parameter in queryParameter.GetParameters())
            {
                query.WithParameter(parameter.Key, parameter.Value);
            }
        }

        var feedIterator = container.GetItemQueryIterator<Project>(query);

        var results = new List<Project>();
        while (feedIterator.HasMoreResults)
        {
            var response = await feedIterator.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        queryString.Replace("SELECT * FROM Project as projects", "SELECT VALUE COUNT(1) FROM Project as projects");
        queryString.Replace($" ORDER BY projects.updatedAt DESC OFFSET {offset} LIMIT {pageSize}", string.Empty);

        // Add the query parameters to the query
        query = new QueryDefinition(queryString.ToString())
            .WithParameter("@partitionId", projectOwnerId);
        foreach (var queryParameter in queryParameters)
        {
            foreach (var parameter in queryParameter.GetParameters())
            {
                query.WithParameter(parameter.Key, parameter.Value);
            }
        }

        // TotalCount is awaited inside the initializer, so the count query runs after the page
        // results have been read.
        var paginateProjects = new Paginate<Project>
        {
            Data = results,
            TotalCount = await GetProjectsCountAsync(query)
        };
        return paginateProjects;
    }

    public async Task<Paginate<Project>> GetAllProjectsForAuditorAsync(int page, int pageSize, string auditorId)
    {
        // With no auditor id no query runs and a new, unfilled Paginate is returned.
        if (string.IsNullOrEmpty(auditorId)) return new Paginate<Project>();

        // The auditor id is matched against the independent reviewer id, not the partition, so
        // this query can span partitions.
        var queryString = new StringBuilder("SELECT * FROM Project as projects WHERE projects.independentReviewer.id = @partitionId");

        int offset = page * pageSize;
        queryString.Append($" ORDER BY projects.updatedAt DESC OFFSET {offset} LIMIT {pageSize}");

        var query = new QueryDefinition(queryString.ToString())
            .WithParameter("@partitionId", auditorId);

        var feedIterator = container.GetItemQueryIterator<Project>(query);

        var results = new List<Project>();
        while (feedIterator.HasMoreResults)
        {
            var response = await feedIterator.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        // The count query is written out fresh rather than rewritten from the builder, so its
        // WHERE text must be kept in step with the page query by hand.
        queryString = new StringBuilder("SELECT VALUE COUNT(1) FROM Project as projects WHERE projects.independentReviewer.id = @partitionId");

        query = new QueryDefinition(queryString.ToString())
            .WithParameter("@partitionId", auditorId);

        var paginateProjects = new Paginate<Project>();
        paginateProjects.Data = results;
        paginateProjects.TotalCount = await GetProjectsCountAsync(query);
             
        return paginateProjects;  
    }

    /// <summary>
    /// Returns every matching active project in one list, with no paging and no total count.
    /// </summary>
    public async Task<List<Project>> GetAllProjectsForValidatorAsync(string validatorId, List<IQueryParameter> queryParameters)
    {
        // An empty validator id returns an empty list without querying.
        if (string.IsNullOrEmpty(validatorId)) return new List<Project>();

        var queryString = new StringBuilder("SELECT * FROM Project as projects WHERE projects.validator.id = @validatorId AND projects.isActive = @isActive");

        // Loop through the query parameters and append them to the query string
        foreach (var queryParameter in queryParameters.Where(p => !string.IsNullOrEmpty(p.GetQuery())))
        {
            queryString.Append(" AND ").Append(queryParameter.GetQuery());
        }
        queryString.Append(" ORDER BY projects.updatedAt DESC");

        // Add the query parameters to the query
        var query = new QueryDefinition(queryString.ToString())
            .WithParameter("@validatorId", validatorId)
            .WithParameter("@isActive", true);

        foreach (var queryParameter in queryParameters)
        {
            foreach (var parameter in queryParameter.GetParameters())
            {
                query.WithParameter(parameter.Key, parameter.Value);
            }
        }

        var feedIterator = container.GetItemQueryIterator<Project>(query);

        var results = new List<Project>();
        while (feedIterator.HasMoreResults)
        {
            var response = await feedIterator.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }

    public async Task<List<ProjectShortWithStats>> GetProjectsShortWithStatsAsync(ProjectIdListQueryParameter projectIdListQueryParameter = null)
    {
        // A null id list leaves an empty dictionary, so the binding loop below runs zero times.
        var parameters = projectIdListQueryParameter?.GetParameters() ?? new Dictionary<string, object>();

        // This projection has fewer fields than the one in GetProjectsAsync; readableId,
        // projectSdg and periodStatus are not selected.
        var queryString = new StringBuilder("SELECT projects.id, projects.partitionId, projects.title, projects.address, projects.projectOwner, projects.status, projects.isActive, projects.createdAt, projects.updatedAt FROM Project as projects WHERE projects.isActive = @isActive AND NOT IS_DEFINED(projects.type)");

        // With no id list, or an empty one, every active project is returned.
        if (!string.IsNullOrEmpty(projectIdListQueryParameter?.GetQuery()))
        {
            queryString.Append(" AND ").Append(projectIdListQueryParameter.GetQuery());
        }

        var query = new QueryDefinition(queryString.ToString())
            .WithParameter("@isActive", true);

        foreach (var parameter in parameters)
        {
            query.WithParameter(parameter.Key, parameter.Value);
        }

        var feedIterator = container.GetItemQueryIterator<ProjectShortWithStats>(query);

        var results = new List<ProjectShortWithStats>();
        while (feedIterator.HasMoreResults)
        {
            var response = await feedIterator.ReadNextAsync();
            results.AddRange(response.ToList());
        }

        return results;
    }

    /// <summary>
    /// The caller's object is changed in place before it is stored, and the stored copy returned by
    /// the server is what comes back.
    /// </summary>
    public async Task<Project> CreateProjectAsync(Project project)
    {
        try
        {
            // Set project properties
            project.SetTrim();
            // These three flags are set here whatever the caller passed, so every new project
            // starts active with no pending scan or computation.
            project.IsActive = true;
            project.PendingScan = false;
            project.PendingComputation = false;

            // The partition key is taken from the project's own PartitionId; an existing id in
            // that partition raises a CosmosException that is not NotFound.
            ItemResponse<Project> response = await container.CreateItemAsync(
                item: project,
                partitionKey: new PartitionKey(project.PartitionId)
            );

            return response.Resource;
        }
        catch (CosmosException ex)
        {
            // A NotFound status gives null to the caller; any other Cosmos error is rethrown.
            if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }

            throw ex;
        }
    }

    public async Task<bool> DeleteProjectAsync(string projectId, string partitionId)
    {
        try
        {
            // The partition key must match the stored one, or the item is not found.
            ItemResponse<Project> response = await container.DeleteItemAsync<Project>(
                id: projectId,
                partitionKey: new PartitionKey(partitionId)
            );
            // Only a NoContent status counts as a successful delete.
            return response.StatusCode == System.Net.HttpStatusCode.NoContent;
        }
        catch (Exception ex)
        {
            // Any failure, including a missing item, is written to the console and reported as
            // false instead of propagating.
            System.Console.WriteLine(ex);
            return false;
        }
    }

    public async Task<string> EditProjectAsync(Project project)
    {
        try
        {
            // Set project properties
            project.SetTrim();
            // UpdatedAt is refreshed on every edit, which moves the project up in all listings
            // ordered by updatedAt DESC.
            project.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();

            // Replace needs an existing item with this id and partition key; it does not create
            // one.
            ItemResponse<Project> response = await container.ReplaceItemAsync(
                item: project,
                id: project.Id,
                partitionKey: new PartitionKey(project.PartitionId)
            );

            return response.Resource.Id;
        }
        catch (CosmosException ex)
        {
            if (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                // A missing project yields null instead of an id; other Cosmos errors are
                // rethrown.
                return null;
            }

            throw ex;
        }
    }

    private async Task<int> GetProjectsCountAsync(QueryDefinition queryDefinition)
    {
        var feedIterator = container.GetItemQueryIterator<int>(queryDefinition);

        int totalCount = 0;
        while (feedIterator.HasMoreResults)
        {
            var response = await feedIterator.ReadNextAsync();
            // Each page overwrites the total with its first value, so the last page read wins, and
            // an empty page gives 0 through FirstOrDefault.
            totalCount = response.Resource.FirstOrDefault();
        }

        return totalCount;
    }

    public async Task<PublicProject> GetPublicProjectAsync(string projectId, string partitionId)
    {
        // Same point read as GetProjectAsync, but the document is deserialized into PublicProject,
        // and a missing item raises NotFound.
        var response = await container.ReadItemAsync<PublicProject>(
            id: projectId,
            partitionKey: new PartitionKey(partitionId)
        );
        return response.Resource;
    }
}
