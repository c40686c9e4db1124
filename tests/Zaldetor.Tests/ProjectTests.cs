/*
 * Exercises the project containers from Cosmos.Service against stored data. A shared helper
 * creates projects, which are then read, edited, listed with query parameters and deleted. The
 * area-part, PM-access and counter containers are used alongside. Each test makes its own data
 * keyed on new ids and checks totals, so every filter must narrow the results to that test's data
 * alone.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Projects;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Users;
using Xunit;

namespace Zaldetor.Tests;

public class ProjectTests
{
    // Two active projects of one owner, with a title word, a country and a validator of their own.
    private static async Task<(string Word, UserShort Owner, List<Project> Created)> CreateTwoAsync(string status = "active")
    {
        var word = Cosmos.NewId();
        var owner = new UserShort { Id = Cosmos.NewId(), Name = "Owner " + word, Email = word + "@example.org", Username = word };
        var created = new List<Project>();
        foreach (var n in new[] { 1, 2 })
        {
            created.Add(await Cosmos.Service.ProjectContainer().CreateProjectAsync(new Project
            {
                Id = Cosmos.NewId(), PartitionId = owner.Id, ReadableId = $"R{n}-{word}", Title = $"  Field {n} {word.ToUpper()}  ",
                ProjectOwner = owner, Validator = new UserShort { Id = "validator-" + word }, IndependentReviewer = new UserShort { Id = "auditor-" + word },
                Address = new ProjectAddress { Country = "country-" + word }, Status = status, PeriodStatus = status, UpdatedAt = n
            }));
        }
        return (word, owner, created);
    }

    [Fact]
    public async Task CreateReadPublicEditDelete()
    {
        var (word, owner, created) = await CreateTwoAsync();
        var projects = Cosmos.Service.ProjectContainer();

        // Create trims the title: "  Field 1 X  " comes back as "Field 1 X".
        Assert.Equal($"Field 1 {word.ToUpper()}", created[0].Title);
        Assert.True(created[1].IsActive);
        var read = await projects.GetProjectAsync(created[1].Id, owner.Id);
        Assert.Equal(owner.Email, read.ProjectOwner.Email);
        // The public view is expected to carry the readable id, title and country of the full
        // project.
        var view = (await projects.GetPublicProjectAsync(created[0].Id, owner.Id))!;
        Assert.Equal((created[0].ReadableId, created[0].Title, "country-" + word), (view.ReadableId, view.Title, view.Address.Country));

        // The trailing space checks that edit trims titles as create does; edit returns the
        // project's id.
        read.Title = "Renamed ";
        Assert.Equal(read.Id, await projects.EditProjectAsync(read));
        Assert.Equal("Renamed", (await projects.GetProjectAsync(read.Id, owner.Id)).Title);
        Assert.Equal(2, (await projects.GetAllProjectsForProjectOwnerAsync(owner.Id)).Count);

        // Deleting twice returns true and then false, so deleting a project that is already gone
        // yields false rather than throwing.
        Assert.True(await projects.DeleteProjectAsync(created[0].Id, owner.Id));
        Assert.False(await projects.DeleteProjectAsync(created[0].Id, owner.Id));
        Assert.Single(await projects.GetAllProjectsForProjectOwnerAsync(owner.Id));
    }

    [Fact]
    public async Task ListingsWithFiltersAndTotals()
    {
        var (word, owner, created) = await CreateTwoAsync();
        var (_, _, others) = await CreateTwoAsync("closed");
        var projects = Cosmos.Service.ProjectContainer();
        // An area part of the owner is active too, but is no project.
        var part = await Cosmos.Service.ProjectAreaContainer().CreateProjectAreaAsync(new ProjectAreaPart { Id = Cosmos.NewId(), ProjectId = created[0].Id }, owner.Id);
        var ids = created.Select(p => p.Id).ToList();
        // The list also holds the area part's id, so the totals of 2 below show that items in the
        // same partition that are not projects are left out.
        var idList = new ProjectIdListQueryParameter(ids.Append(part!).ToList());
        // An empty search term must not narrow results, since it is added beside real filters
        // below.
        var empty = new ProjectQueryParameter("");

        // With paging arguments 0 and 1, the total still counts both matches while the page holds
        // one item: created[1], whose UpdatedAt is 2.
        var page = await projects.GetProjectsAsync(0, 1, new List<IQueryParameter>
            { new ProjectQueryParameter(word), empty, new ProjectStatusListQueryParameter(new() { "active" }), new ProjectCountryListQueryParameter(new() { "country-" + word }) });
        Assert.Equal(2, page.TotalCount);
        Assert.Equal(created[1].Id, Assert.Single(page.Data).Id);

        // Paging arguments 1 and 1 select the second item, created[0]; lowercase "field" matching
        // "Field" shows the search ignores case.
        var ownerPage = await projects.GetAllProjectsForProjectOwnerAsync(1, 1, owner.Id, new List<IQueryParameter> { empty, new ProjectQueryParameter("field") });
        Assert.Equal(2, ownerPage.TotalCount);
        Assert.Equal(created[0].Id, Assert.Single(ownerPage.Data).Id);

        var byIds = await projects.GetProjectsAsync(0, 50, new List<IQueryParameter> { idList });
        Assert.Equal(2, byIds.TotalCount);
        Assert.Equal(ids.Order(), byIds.Data.Select(p => p.Id).Order());
        // Empty id and user lists are ignored rather than matching nothing, so only the search
        // word filters here.
        var emptyLists = await projects.GetProjectsAsync(0, 50, new List<IQueryParameter> { new ProjectQueryParameter(word), new ProjectIdListQueryParameter(new()), new ProjectUserListQueryParameter(new()) });
        Assert.Equal(2, emptyLists.TotalCount);
        // The manager has access to both projects; another manager to a third.
        var manager = Cosmos.NewId();
        // The third row, for others[0] under a second manager id, checks that another manager's
        // access does not show up in this manager's list.
        foreach (var (projectId, pmId) in ids.Select(id => (id, manager)).Append((others[0].Id, Cosmos.NewId())))
            await Cosmos.Service.ProjectPMAccessContainer().CreateProjectPMAccessAreaAsync(new ProjectPMAccess { Id = Cosmos.NewId(), ProjectId = projectId, PmId = pmId, PmRole = "manager" });
        var managerPage = await projects.GetAllProjectsForProjectManagerAsync(0, 10, manager, new List<IQueryParameter> { empty, idList });
        Assert.Equal(2, managerPage.TotalCount);
        Assert.Equal(ids.Order(), managerPage.Data.Select(p => p.Id).Order());
        var unfiltered = await projects.GetAllProjectsForProjectManagerAsync(0, 10, manager, new List<IQueryParameter>());
        Assert.Equal(2, unfiltered.TotalCount);
        Assert.Equal(ids.Order(), unfiltered.Data.Select(p => p.Id).Order());
        // An empty manager id matches no access rows and gives a total of 0.
        Assert.Equal(0, (await projects.GetAllProjectsForProjectManagerAsync(0, 10, "", new List<IQueryParameter>())).TotalCount);

        // Auditor and validator listings match the IndependentReviewer and Validator ids set by
        // the helper.
        var auditorPage = await projects.GetAllProjectsForAuditorAsync(0, 1, "auditor-" + word);
        Assert.Equal((2, 1), (auditorPage.TotalCount, auditorPage.Data.Count));
        Assert.Equal(2, (await projects.GetAllProjectsForValidatorAsync("validator-" + word, new List<IQueryParameter> { empty })).Count);

        var shortList = await projects.GetProjectsShortWithStatsAsync(new ProjectIdListQueryParameter(ids));
        Assert.Equal(ids.OrderBy(i => i), shortList.Select(p => p.Id).OrderBy(i => i));
        // An empty id list returns every active project rather than none; the PartitionId check
        // shows the area part created under the owner is not among them.
        var everyActive = await projects.GetProjectsShortWithStatsAsync(new ProjectIdListQueryParameter(new()));
        Assert.Contains(everyActive, p => p.Id == ids[0]);
        Assert.DoesNotContain(everyActive, p => p.PartitionId == owner.Id && !ids.Contains(p.Id));
    }

    [Fact]
    public async Task CounterSetThenRead()
    {
        var counters = Cosmos.Service.ProjectCounterContainer();
        // Setting the same id twice must succeed, so the second call replaces the first rather
        // than conflicting, and it returns the stored counter.
        await counters.SetProjectCounterAsync(new ProjectCounter { Id = "projectCounter" });
        Assert.Equal("projectCounter", (await counters.SetProjectCounterAsync(new ProjectCounter { Id = "projectCounter" }))!.Id);
        Assert.Equal("projectCounter", (await counters.GetProjectCounterAsync())!.Id);
    }

    [Fact]
    public async Task AreaPartsCreateListDelete()
    {
        var (_, owner, created) = await CreateTwoAsync();
        var areas = Cosmos.Service.ProjectAreaContainer();
        var first = await areas.CreateProjectAreaAsync(new ProjectAreaPart { Id = Cosmos.NewId(), ProjectId = created[0].Id }, owner.Id);
        var second = await areas.CreateProjectAreaAsync(new ProjectAreaPart { Id = Cosmos.NewId(), ProjectId = created[0].Id }, owner.Id);
        await areas.CreateProjectAreaAsync(new ProjectAreaPart { Id = Cosmos.NewId(), ProjectId = created[1].Id }, owner.Id);

        // Listing by project id returns only the two parts of created[0], not the part of
        // created[1] in the same partition.
        var listed = await areas.GetProjectAreasForProjectAsync(created[0].Id, owner.Id);
        Assert.Equal(new[] { first, second }.OrderBy(i => i), listed.Select(a => a.Id).OrderBy(i => i));
        // CreateProjectAreaAsync returns the new part's id, which serves as the key for deleting
        // it.
        Assert.True(await areas.DeleteProjectAreaAsync(first!, owner.Id));
        Assert.Equal(second, Assert.Single(await areas.GetProjectAreasForProjectAsync(created[0].Id, owner.Id)).Id);
    }
}
