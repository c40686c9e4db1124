/*
 * Keeps project interest notes in the "PIN" container, partitioned by their project id. Create and
 * full edit stamp Unix timestamps and send the whole document. The patch methods change a single
 * field of projectArea.fields, or one named section together with updatedAt in the same request.
 * Point reads return null when nothing is found. The query methods build SQL around bound
 * parameters and read pages until a result is found or the pages run out. The public lookup copies
 * only a few projected properties into a smaller public model.
 */
using Zaldetor.CosmosDB.Extensions;
using Zaldetor.CosmosDB.Query;
using Zaldetor.Model.Misc;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PIN;
using Microsoft.Azure.Cosmos;
using System.Net;
using System.Text;

namespace Zaldetor.CosmosDB.Services.Projects
{
    public class CosmosProjectOnboardingContainerService : ICosmosProjectOnboardingContainerService
    {
        private readonly Container container;
        public CosmosProjectOnboardingContainerService(CosmosClient dbClient, string databaseName)
        {
            container = dbClient.GetContainer(databaseName, "PIN");
        }

        public async Task<ProjectInterestNote> CreateAsync(ProjectInterestNote projectInterestNote)
        {
            projectInterestNote.SetTrim();
            projectInterestNote.CreatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // UpdatedAt copies CreatedAt rather than reading the clock again, so a new note starts
            // with both values equal.
            projectInterestNote.UpdatedAt = projectInterestNote.CreatedAt;
            // ProjectId serves as the partition key, so the note's own ProjectId decides where it
            // is stored.
            return (await container.CreateItemAsync(projectInterestNote, new PartitionKey(projectInterestNote.ProjectId))).Resource;
        }

        public async Task<ProjectInterestNote> EditAsync(ProjectInterestNote projectInterestNote)
        {
            projectInterestNote.SetTrim();
            projectInterestNote.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // ProjectManager must be set, or this line throws before any request is made.
            projectInterestNote.ProjectManager.UpdatedAt = DateTime.UtcNow.ToUnixTimestamp();
            // Replace overwrites the whole stored document; both the id and the ProjectId
            // partition must match the existing item.
            return (await container.ReplaceItemAsync(projectInterestNote,
                projectInterestNote.Id,
                new PartitionKey(projectInterestNote.ProjectId))).Resource;
        }

        public async Task<ProjectInterestNote> PatchFieldAsync(string id, string partitionId, ProjectAreaField field, int? index = null)
        {
            try
            {

                List<PatchOperation> patches = new List<PatchOperation>();

                // With an index the element at that position is overwritten; for example index 2
                // gives the path /projectArea/fields/2.
                if (index.HasValue)
                {
                    patches.Add(PatchOperation.Replace($"/projectArea/fields/{index}", field));
                }
                else
                {
                    // The JSON Patch "-" segment appends the field to the end of the fields array.
                    patches.Add(PatchOperation.Add("/projectArea/fields/-", field));
                }

                // Only the field changes here; updatedAt is left as it was, unlike in the
                // EditAsync patch overloads.
                return (await container.PatchItemAsync<ProjectInterestNote>(
                    id,
                    new PartitionKey(partitionId),
                    patches)).Resource;
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so callers still see the failure.
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// section is a property name without the leading slash, so "projectLocation" becomes
        /// "/projectLocation". A patch Add on an existing property replaces its value, which lets
        /// this method overwrite a section.
        /// </summary>
        public async Task<ProjectInterestNote> EditAsync<T>(string pinId, string partitionId, T model, string section)
        {
            try
            {
                model.SetTrim();

                // Both operations go in one patch request, so the timestamp and the section change
                // land together.
                return (await container.PatchItemAsync<ProjectInterestNote>(pinId, new PartitionKey(partitionId), new List<PatchOperation>
                {
                    PatchOperation.Add("/updatedAt", DateTime.UtcNow.ToUnixTimestamp()),
                    PatchOperation.Add($"/{section}", model)
                })).Resource;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// As in the generic overload, failures here propagate to the caller. A null data throws
        /// before any request is sent.
        /// </summary>
        public async Task<ProjectInterestNote> EditAsync(string pinId, string partitionId, string data, string section)
        {
            data = data.Trim();

            // This is the same two-operation patch as the generic overload, with the trimmed
            // string as the section value.
            return (await container.PatchItemAsync<ProjectInterestNote>(pinId, new PartitionKey(partitionId), new List<PatchOperation>
            {
                PatchOperation.Add("/updatedAt", DateTime.UtcNow.ToUnixTimestamp()),
                PatchOperation.Add($"/{section}", data)
            })).Resource;
        }

        public async Task<ProjectInterestNote?> GetAsync(string pinId, string partitionId)
        {
            try
            {
                // The ItemResponse converts implicitly to the note itself, which is why no
                // Resource access appears here.
                return (await container.ReadItemAsync<ProjectInterestNote>(pinId, new PartitionKey(partitionId)));
            }
            catch (CosmosException ex)
            {
                // Only not-found maps to null; other Cosmos errors propagate.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return default;
                }

                throw;
            }
        }

        public async Task<bool> DeleteAsync(string pinId, string partitionId)
        {
            try
            {
                // Success means a 204 reply. Any exception is logged and turned into false, the
                // same as in the area service.
                return (await container.DeleteItemAsync<ProjectInterestNote>(pinId, new PartitionKey(partitionId))).StatusCode == HttpStatusCode.NoContent;
            }
            catch(Exception ex) 
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// The owner id is matched against projectOwnerId, not the ProjectId partition key, so
        /// this runs as a cross-partition query.
        /// </summary>
        public async Task<ProjectInterestNote> GetForProjectAsync(string projectId, string projectOwnerId)
        {
            var query = new QueryDefinition("SELECT top 1 * FROM PIN WHERE PIN.projectOwnerId = @projectOwnerId AND PIN.projectId = @projectId")
                .WithParameter("@projectId", projectId)
                .WithParameter("@projectOwnerId", projectOwnerId);

            var queryResult = container.GetItemQueryIterator<ProjectInterestNote>(query);

            // If the iterator yields no page the method returns an empty note. If no page holds a
            // match, FirstOrDefault returns null, so callers can get either.
            var projectInterestNote = new ProjectInterestNote();
            // A cross-partition query can return empty pages before the page holding the match, so
            // reading continues until a non-null note appears.
            while (queryResult.HasMoreResults)
            {
                projectInterestNote = (await queryResult.ReadNextAsync()).FirstOrDefault();
                if (projectInterestNote != null)
                {
                    break;
                }
            }

            return projectInterestNote;
        }

        public async Task<List<ProjectInterestNote>> GetAllAsync(List<IQueryParameter> queryParameters)
        {
            StringBuilder queryString = new StringBuilder("SELECT * FROM PIN ");

            // Append additional conditions to the query
            for (int i = 0; i < queryParameters.Count; i++)
            {
                // The first fragment is prefixed with WHERE and the rest with AND; two parameters
                // give "SELECT * FROM PIN  WHERE a AND b". An empty list returns every note.
                queryString.Append(i == 0 ? " WHERE " : " AND ").Append(queryParameters[i].GetQuery());
            }

            var queryDefinition = new QueryDefinition(queryString.ToString());

            // Set parameters
            foreach (var parameter in queryParameters)
            {
                // Each parameter's dictionary supplies the values for the placeholders its own
                // fragment uses.
                var dictionary = parameter.GetParameters();
                foreach (var item in dictionary)
                {
                    var key = item.Key;
                    var value = item.Value;

                    queryDefinition.WithParameter(key, value);
                }
            }

            // The loop below collects every page, so the result is the full match set with no
            // paging.
            var query = container.GetItemQueryIterator<ProjectInterestNote>(queryDefinition);

            List<ProjectInterestNote> results = new List<ProjectInterestNote>();
            while (query.HasMoreResults)
            {
                var response = await query.ReadNextAsync();
                results.AddRange(response.ToList());
            }

            return results;
        }

        public async Task<ProjectInterestNotePublic> GetForPublicProjectAsync(string projectId, string projectOwnerId)
        {
            // This empty public note is what the caller receives when no match is found or a
            // Cosmos error is caught.
            var result = new ProjectInterestNotePublic();

            try
            {
                // Only five properties are projected, so every other property on the deserialized
                // note keeps its default value.
                var query = new QueryDefinition("SELECT TOP 1 PIN.projectId, PIN.projectOwnerId, PIN.projectLocation, PIN.projectDescription, PIN.projectSdg FROM PIN WHERE PIN.projectOwnerId = @projectOwnerId AND PIN.projectId = @projectId")
                .WithParameter("@projectId", projectId)
                .WithParameter("@projectOwnerId", projectOwnerId);

                var queryResult = container.GetItemQueryIterator<ProjectInterestNote>(query);

                while (queryResult.HasMoreResults)
                {
                    var pin = (await queryResult.ReadNextAsync()).FirstOrDefault();
                    if (pin == null)
                    {
                        // An empty page is skipped and the next page is read.
                        continue;
                    }
                    result.ProjectId = pin.ProjectId;
                    result.ProjectOwnerId = pin.ProjectOwnerId;
                    result.Country = pin.ProjectLocation.Country;
                    result.Description = pin.ProjectDescription.Description;
                    result.ProjectSdg = pin.ProjectSdg;
                    // Ghg is filled only when the description and its Ghg list exist, taking each
                    // entry's Content text.
                    if (pin != null && pin.ProjectDescription != null && pin.ProjectDescription.Ghg != null)
                    {
                        if (result.Ghg == null)
                        {
                            result.Ghg = new List<string>();
                        }
                        result.Ghg.AddRange(pin.ProjectDescription.Ghg.Select(ghg => ghg.Content));
                    }
                    // The loop stops at the first matching note, in line with TOP 1.
                    break;
                }
            }
            catch (CosmosException ex)
            {
                // Handle Cosmos DB-related exceptions
                Console.WriteLine($"Cosmos DB error occurred. Status code: {ex.StatusCode}, Message: {ex.Message}");
            }
            catch (Exception ex)
            {
                // Handle any other unexpected exceptions
                Console.WriteLine($"An error occurred: {ex.Message}");
                // Non-Cosmos errors are logged and rethrown, while Cosmos errors above are logged
                // and the empty result is returned.
                throw;
            }

            return result;
        }
    }
}
