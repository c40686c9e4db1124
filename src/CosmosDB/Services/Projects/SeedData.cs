/*
 * Runs data maintenance against containers in the database given to the constructor: it removes
 * duplicate manager access records and upserts buyer and project owner interest applications.
 * Every method first points the shared container field at its own container and then uses it, so
 * that field holds whichever container the most recently started method selected.
 */
using Zaldetor.CosmosDB.Services.Projects;
using Zaldetor.Model.Projects;
using Microsoft.Azure.Cosmos;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects.PDRP;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public class SeedData : ISeedData
    {
        /// <summary>
        /// Reassigned at the start of every method rather than set in the constructor.
        /// </summary>
        Container container;

        CosmosClient _dbClient;
        string _databaseName;
        public SeedData(CosmosClient dbClient, string databaseName)
        {
            this._dbClient = dbClient;
            this._databaseName = databaseName;
        }
        
        
        /// <summary>
        /// Create PMAccess
        /// </summary>
        public async Task CreatePMAccess()
        {
            container = _dbClient.GetContainer(_databaseName, "ProjectPMAccess");
            //Remove duplicates due to different primary keys
            var iterator = container.GetItemQueryIterator<ProjectPMAccess>("SELECT * FROM ProjectPMAccess");
            // All records are loaded first, so the outer loop walks a snapshot that still includes
            // records deleted by earlier iterations.
            var pmResults = new List<ProjectPMAccess>();

            while (iterator.HasMoreResults)
            {
                var response = await iterator.ReadNextAsync();
                pmResults.AddRange(response.ToList());
            }
            foreach (var pm in pmResults)
            {
                // For each record's title, every manager record with that title is fetched,
                // including the record itself when it is a manager.
                var iteratorPM = container.GetItemQueryIterator<ProjectPMAccess>(new QueryDefinition("SELECT * FROM ProjectPMAccess Where ProjectPMAccess.title=@title and ProjectPMAccess.pmRole='manager'").WithParameter("@title", pm.Title));
                try
                {
                    var projectPMAccesses = new List<ProjectPMAccess>();
                    while (iteratorPM.HasMoreResults)
                    {
                        var response = await iteratorPM.ReadNextAsync();
                        projectPMAccesses.AddRange(response.ToList());
                    }

                    // The first record returned is kept and the rest are deleted, following the
                    // service's result order since there is no ORDER BY; e.g. three managers with
                    // one title lose two, and later iterations for that title find one and delete
                    // nothing.
                    if (projectPMAccesses.Count() > 1)
                    {
                        foreach (var pmAccess in projectPMAccesses.Skip(1))
                        {
                            try
                            {
                                // Records are addressed by project id as the partition key value;
                                // a failed delete is ignored and the loop continues.
                                await container.DeleteItemAsync<ProjectPMAccess>(pmAccess.Id, new PartitionKey(pmAccess.ProjectId));
                            }
                            catch (CosmosException)
                            {
                            }
                        }
                    }
                }
                catch (CosmosException)
                {
                }

            }
        }


        public async Task<BuyerInterestApplication?> CreateBuyerInterestApplication(BuyerInterestApplication application)
        {
            container = _dbClient.GetContainer(_databaseName, "BuyerInterestApplication");
            try
            {
                  // The application's own id is its partition key value and upsert creates or
                  // overwrites it; only a NotFound status becomes null, and other errors
                  // propagate.
                  var response = await container.UpsertItemAsync(application,new PartitionKey(application.Id));  
                return response.Resource;  
            }
            catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
        }
        public async Task<ProjectOwnerInterestApplication?> CreateProjectOwnerInterestApplication(ProjectOwnerInterestApplication application)
        {
            // Same upsert pattern as the buyer application, against its own container.
            container = _dbClient.GetContainer(_databaseName, "ProjectOwnerInterestApplication");
            try
            {
                var response = await container.UpsertItemAsync(application,new PartitionKey(application.Id));  
                return response.Resource;  
            }
            catch (CosmosException ex) when (ex.StatusCode == System.Net.HttpStatusCode.NotFound)
            {
                return null;
            }
        }


    }
}
