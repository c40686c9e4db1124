// The host's part: registers the data layer, creates two projects, pages them with a title search
// and prints what came back; then one shared helper call.
using GoogleMapsComponents.Maps;
using Microsoft.Extensions.DependencyInjection;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Projects;
using Zaldetor.CosmosDB.Services;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Users;
using Zaldetor.Web.UI.Shared;

// AddComosDB takes the database name first and the endpoint second, both read from environment
// variables, and a missing variable is passed on as an empty string. The provider is built only to
// resolve ICosmosDBService.
var cosmos = new ServiceCollection()
    .AddComosDB(Environment.GetEnvironmentVariable("COSMOS_DATABASE") ?? "", Environment.GetEnvironmentVariable("COSMOS_ENDPOINT") ?? "")
    .BuildServiceProvider()
    .GetRequiredService<ICosmosDBService>();

// Both projects carry this owner as ProjectOwner and use the owner's id as PartitionId. The query
// below is given that same id.
var owner = new UserShort { Id = Guid.NewGuid().ToString(), Name = "Example Owner" };
foreach (var title in new[] { "North Meadow", "South Meadow" })
{
    var project = await cosmos.ProjectContainer().CreateProjectAsync(new Project { Id = Guid.NewGuid().ToString(), PartitionId = owner.Id, Title = title, ProjectOwner = owner });
    Console.WriteLine($"created {project.Id} {project.Title}");
}

// Both titles contain "Meadow", while the search term is lower case. The user list holds only this
// owner's id, and the two filters go to the query together with the arguments 0 and 10.
var page = await cosmos.ProjectContainer().GetProjectsAsync(0, 10, new List<IQueryParameter> { new ProjectQueryParameter("meadow"), new ProjectUserListQueryParameter(new() { owner.Id }) });
// TotalCount is printed apart from Data, the list of projects returned.
Console.WriteLine($"search 'meadow': {page.TotalCount} in all");
foreach (var project in page.Data)
{
    Console.WriteLine($"  {project.Title} ({project.ProjectOwner.Name})");
}

// The four corners of a square 0.001 degrees on a side are listed in order around the ring.
// SquareMeters gives the area and ToAcres converts that number.
var field = new List<LatLngLiteral> { new(45.0, -93.0), new(45.0, -92.999), new(45.001, -92.999), new(45.001, -93.0) };
Console.WriteLine($"a 0.001-degree field at 45N: {field.SquareMeters()} m² = {field.SquareMeters().ToAcres():F2} acres");
