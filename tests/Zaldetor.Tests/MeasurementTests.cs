/*
 * Runs measurement and manual measurement jobs against the ICosmosDBService from Cosmos.Service:
 * create, edit, read back, then query with lists of filter parameters. Each test makes fresh ids
 * or tags so that its queries match only the documents it wrote. The assertions show that filters
 * combine, every one must hold, and that an empty list or empty search string adds no condition.
 */
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.Measurements;
using Zaldetor.Model.Measurements;
using Zaldetor.Model.Measurements.ManualMeasurements;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Users;
using Xunit;

namespace Zaldetor.Tests;

public class MeasurementTests
{
    /// <summary>
    /// One service instance is shared by every test in the class.
    /// </summary>
    private static readonly CosmosDB.Services.ICosmosDBService Db = Cosmos.Service;

    /// <summary>
    /// Projects each item to its id and sorts the ids, so assertions compare contents and not the
    /// order a query returns.
    /// </summary>
    private static IEnumerable<string> Ids<T>(IEnumerable<T> items, Func<T, string> id) => items.Select(id).Order();

    [Fact]
    public async Task Measurements()
    {
        var measurements = Db.MeasurementContainer();
        // UpdatedAt starts at 1 so that a later assertion can see measurement writes raise it.
        var project = (await Db.ProjectContainer().CreateProjectAsync(new Project { Id = Cosmos.NewId(), PartitionId = Cosmos.NewId(), Title = "Field project", UpdatedAt = 1 }))!;
        // The period id is the partition a measurement read uses. The tag is appended to each
        // field name so the search only meets this run's documents.
        var (period, tag) = (Cosmos.NewId(), Cosmos.NewId());
        // Every measurement is created with IsBlocked true. The assertion after the creates shows
        // that create turns this to false and sets IsActive to true.
        Measurement New(string field, string status) => new() { Id = Cosmos.NewId(), ProjectPeriodId = period, Project = project, FieldName = field + tag, Status = status, IsBlocked = true };
        var a = await measurements.CreateMeasurementAsync(New("north ", "open"));
        var b = await measurements.CreateMeasurementAsync(New("south ", "open"));
        var c = await measurements.CreateMeasurementAsync(New("north hill ", "pending"));
        Assert.Equal((true, false), (a.IsActive, a.IsBlocked));

        b.Status = "closed";
        // Edit returns the stored measurement, and a read by id and period id sees the new status
        // too.
        Assert.Equal("closed", (await measurements.EditMeasurementAsync(b)).Status);
        Assert.Equal("closed", (await measurements.GetMeasurementAsync(b.Id, period)).Status);
        // After the creates and the edit, the stored project's UpdatedAt is above 1, so
        // measurement writes touch the project document.
        Assert.True((await Db.ProjectContainer().GetProjectAsync(project.Id, project.PartitionId))!.UpdatedAt > 1);

        // The project id alone returns exactly the three measurements made here.
        var byProject = await measurements.GetMeasurementsAsync(new() { new MeasurementProjectIdQueryParameter(project.Id) });
        Assert.Equal(Ids(new[] { a, b, c }, m => m.Id), Ids(byProject, m => m.Id));
        // Tracing the filters: the ids keep a, b and c. The status filter drops c, which is
        // pending. "North" matches the lower-case "north" names of a and c, so the search ignores
        // case, and it drops b. The active filter keeps a, which is the single result.
        var filtered = await measurements.GetMeasurementsAsync(new()
        {
            new MeasurementsIdsQueryParameter(new[] { a.Id, b.Id, c.Id }),
            new MeasurementStatusQueryParameter(new[] { "open", "closed" }),
            new MeasurementSearchQueryParameter("North", "measurements"),
            new MeasurementIsActiveQueryParameter(true)
        });
        Assert.Equal(a.Id, Assert.Single(filtered).Id);
    }

    [Fact]
    public async Task ManualMeasurements()
    {
        var manual = Db.ManualMeasurementContainer();
        // Reads use the operator id as partition, as GetManualMeasurementAsync takes op.Id. A
        // fresh country value isolates this test's documents.
        var (op, country, f1, f2) = (new UserShort { Id = Cosmos.NewId() }, Cosmos.NewId(), Cosmos.NewId(), Cosmos.NewId());
        ManualMeasurement New(string field, string status) => new() { Id = Cosmos.NewId(), Operator = op, FieldId = field, Country = country, Status = status };
        var a = (await manual.CreateManualMeasurementAsync(New(f1, "draft")))!;
        var b = (await manual.CreateManualMeasurementAsync(New(f2, "draft")))!;
        var c = (await manual.CreateManualMeasurementAsync(New(f1, "done")))!;

        b.Status = "done";
        // Update stamps UpdatedAt with a value above zero.
        Assert.True((await manual.UpdateManualMeasurementAsync(b)).UpdatedAt > 0);
        Assert.Equal("done", (await manual.GetManualMeasurementAsync(b.Id, op.Id)).Status);

        // The country list matches any listed value, so "elsewhere" adds nothing. The field ids f1
        // and f2 keep all three, and status "done" keeps b, edited above, and c, but not a.
        var done = await manual.GetManualMeasurementsAsync(new()
        {
            new ManualMeasurementCountryQueryParameter(new[] { country, "elsewhere" }),
            new ManualMeasurementFieldIdsQueryParameter(new[] { f1, f2 }),
            new ManualMeasurementStatusQueryParameter(new[] { "done" })
        });
        Assert.Equal(Ids(new[] { b, c }, m => m.Id), Ids(done, m => m.Id));
        // Empty id and field id lists add no condition, so only the country filter applies and all
        // three documents come back.
        var noIds = await manual.GetManualMeasurementsAsync(new()
            { new ManualMeasurementCountryQueryParameter(new[] { country }), new ManualMeasurementsIdsQueryParameter(new string[0]), new ManualMeasurementFieldIdsQueryParameter(new string[0]) });
        Assert.Equal(Ids(new[] { a, b, c }, m => m.Id), Ids(noIds, m => m.Id));
        // The ids {a, b} intersected with field f1, which matches {a, c}, leave only a.
        var byIdsAndField = await manual.GetManualMeasurementsAsync(new()
            { new ManualMeasurementsIdsQueryParameter(new[] { a.Id, b.Id }), new ManualMeasurementFieldIdsQueryParameter(new[] { f1 }) });
        Assert.Equal(a.Id, Assert.Single(byIdsAndField).Id);
    }

    [Fact]
    public async Task EmptyFiltersAddNoCondition()
    {
        // A fresh project id that is never stored as a project. Project holds only this id, and
        // the project filter alone selects this one measurement.
        var project = Cosmos.NewId();
        var m = await Db.MeasurementContainer().CreateMeasurementAsync(new Measurement { Id = Cosmos.NewId(), ProjectPeriodId = Cosmos.NewId(), Project = new Project { Id = project }, FieldName = "x" });
        // An empty search string and empty id and status lists must not filter anything out.
        var found = await Db.MeasurementContainer().GetMeasurementsAsync(new()
            { new MeasurementSearchQueryParameter("", "measurements"), new MeasurementsIdsQueryParameter(new string[0]), new MeasurementStatusQueryParameter(new string[0]), new MeasurementProjectIdQueryParameter(project) });
        Assert.Equal(m.Id, Assert.Single(found).Id);
    }
}
