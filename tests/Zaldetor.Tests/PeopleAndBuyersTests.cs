/*
 * Integration tests that run the user, settings, contractor office, notification, email
 * verification, KYX, buyer cart, buyer order and interest application containers against a real
 * Cosmos DB database. Each fact gets its container from one shared service and keys every document
 * with a fresh id, so its queries find only what it wrote. It then checks create, read, edit,
 * filter, paging and delete through the asserted results. Documents that no container method
 * creates are written straight through a second CosmosClient with Store.
 */
using Microsoft.Azure.Cosmos;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.ProjectOwnerInterestApplication;
using Zaldetor.CosmosDB.Query.Users;
using Zaldetor.Model.Applications.Interest;
using Zaldetor.Model.BuyerCarts;
using Zaldetor.Model.BuyerOrders;
using Zaldetor.Model.ContractorOffices;
using Zaldetor.Model.EmailVerifications;
using Zaldetor.Model.Models.KYX;
using Zaldetor.Model.Notifications;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Settings;
using Zaldetor.Model.Users;
using Xunit;

namespace Zaldetor.Tests;

/// <summary>
/// Ties the class to the collection defined inside it by name; with DisableParallelization, xUnit
/// runs this collection while no other test runs.
/// </summary>
[Collection(nameof(PeopleAndBuyersTests))]
public class PeopleAndBuyersTests
{
    // Seeding removes duplicate manager records across the whole container: run after the others.
    [CollectionDefinition(nameof(PeopleAndBuyersTests), DisableParallelization = true)]
    public class RunsAlone { }

    /// <summary>
    /// Every fact takes its container from this one service instance rather than building its own
    /// client.
    /// </summary>
    private static readonly CosmosDB.Services.ICosmosDBService Db = Cosmos.Service;

    /// <summary>
    /// All ids and search tags come from here, so each fact's filters match only its own documents
    /// in the shared containers.
    /// </summary>
    private static string NewId() => Cosmos.NewId();

    // A host's own filter on a field that no filter class covers.
    private sealed record Filter(string Sql, string Name, object Value) : IQueryParameter
    {
        /// <summary>
        /// The SQL goes into the container's WHERE clause as written, so it must use that
        /// container's alias; the uses below write user., buyer. and projectOwner. accordingly.
        /// </summary>
        public string GetQuery() => Sql;
        public Dictionary<string, object> GetParameters() => new() { [Name] = Value };
    }

    // Writes documents that nothing in the library creates.
    private static readonly Database Raw = new CosmosClient(Environment.GetEnvironmentVariable("COSMOS_ENDPOINT"),
        new Azure.Identity.DefaultAzureCredential(), new CosmosClientOptions { ConnectionMode = ConnectionMode.Gateway })
        .GetDatabase(Environment.GetEnvironmentVariable("COSMOS_DATABASE"));

    /// <summary>
    /// Upsert replaces a document with the same id instead of failing, and the SDK reads the
    /// partition key from the item itself.
    /// </summary>
    private static Task Store<T>(string container, T item) => Raw.GetContainer(container).UpsertItemAsync(item);

    [Fact]
    public async Task Users()
    {
        var users = Db.UserContainer();
        // Shared prefix for both buyers' username, email and name, so the name searches below
        // match exactly these two.
        var tag = NewId();
        // Only a is active; b keeps the default, which the default lookup treats as hidden.
        var a = new Buyer { Id = NewId(), Username = tag + "a", Email = tag + "a@x", Name = "Ann " + tag, Role = "buyer", IsActive = true, CompanyName = "A Ltd", Address = new BuyerAddress { Country = "NO" } };
        var b = new Buyer { Id = NewId(), Username = tag + "b", Email = tag + "b@x", Name = "Bob " + tag, Role = "buyer", CompanyName = "B Ltd" };
        await users.CreateUserAsync(a);
        await users.CreateUserAsync(b);

        Assert.Equal("A Ltd", (await users.GetUserAsync<Buyer>(a.Id))!.CompanyName);
        // By default GetUserAsync returns null for an inactive user; passing false returns it
        // anyway.
        Assert.Null(await users.GetUserAsync<Buyer>(b.Id));
        Assert.NotNull(await users.GetUserAsync<Buyer>(b.Id, false));

        var edit = (await users.GetUserAsync<Buyer>(a.Id))!;
        edit.Phone = "123";
        edit.CompanyName = "A2 Ltd";
        await users.EditUserAsync(edit);
        var edited = (await users.GetUserAsync<Buyer>(a.Id))!;
        // Editing Phone and CompanyName must keep the nested Address, so Country is still "NO".
        Assert.Equal(("123", "A2 Ltd", "NO"), (edited.Phone, edited.CompanyName, edited.Address.Country));

        // ActivateUserAsync returns the changed user, and once active b is found by the default
        // lookup.
        Assert.True((await users.ActivateUserAsync<Buyer>(b.Id, true))!.IsActive);
        Assert.NotNull(await users.GetUserAsync<Buyer>(b.Id));
        Assert.False((await users.ActivateUserAsync<Buyer>(b.Id, false))!.IsActive);

        Assert.Equal(b.Id, (await users.GetUserByEmailAsync<Buyer>(b.Email))!.Id);
        // The lookup also accepts a username next to the email.
        Assert.Equal(a.Id, (await users.GetUserByEmailAsync<Buyer>(a.Email, a.Username))!.Id);

        // The upper-cased tag still matches, so the name search ignores case; page 0 of size 1
        // returns one user while TotalCount counts both matches, giving (1, 2).
        var page = await users.GetUsersAsync<Buyer>(new() { new UserNameQueryParameter(tag.ToUpperInvariant()), new UserRoleQueryParameter("buyer") }, 0, 1);
        Assert.Equal((1, 2), (page.Data.Count, page.TotalCount));
        // b was deactivated just above, so the active filter leaves only a.
        var active = await users.GetUsersAsync<Buyer>(new() { new UserNameQueryParameter(tag), new UserIsActiveQueryParameter(true) });
        Assert.Equal(a.Id, Assert.Single(active.Data).Id);
        var byIds = await users.GetUsersByIdsAsync<Buyer>(new() { new UserIdsQueryParameter(new[] { a.Id, b.Id }) });
        // Both sides are sorted because the order of the returned users is not asserted.
        Assert.Equal(new[] { a.Id, b.Id }.Order(), byIds.Select(u => u.Id).Order());
        var activeByIds = await users.GetUsersByIdsAsync<Buyer>(new() { new UserIdsQueryParameter(new[] { a.Id, b.Id }), new UserIsActiveQueryParameter(true) });
        Assert.Equal(a.Id, Assert.Single(activeByIds).Id);

        // After deletion even the lookup that includes inactive users finds nothing.
        Assert.True(await users.DeleteUserAsync<Buyer>(b.Id));
        Assert.Null(await users.GetUserAsync<Buyer>(b.Id, false));
    }

    [Fact]
    public async Task Settings()
    {
        var settings = Db.SettingContainer();
        var (h1, h2) = (NewId(), NewId());
        // An unknown hash has no counter yet.
        Assert.Null(await settings.GetUsernameCounter(h1));
        // The stored counter is one above the one passed in: unset gives 1, 4 gives 5, and
        // re-saving h1's stored 1 gives 2.
        Assert.Equal(1, (await settings.SetUsernameCounter(new UsernameCounter { Hash = h1 }))!.Counter);
        Assert.Equal(5, (await settings.SetUsernameCounter(new UsernameCounter { Hash = h2, Counter = 4 }))!.Counter);
        Assert.Equal(2, (await settings.SetUsernameCounter((await settings.GetUsernameCounter(h1))!))!.Counter);
        Assert.Equal((2, 5), ((await settings.GetUsernameCounter(h1))!.Counter, (await settings.GetUsernameCounter(h2))!.Counter));

        var dqm = NewId();
        // No container method creates this document, so it is written raw into the Settings
        // container and read back by id.
        await Store("Settings", new DataQualityManagement { Id = dqm });
        Assert.Equal(dqm, (await settings.GetDataQualityManagementAsync(dqm)).Id);
    }

    [Fact]
    public async Task ContractorOffices()
    {
        var offices = Db.ContractorOfficeContainer();
        // UpdatedAt 1 and 2 decide which office the one-item page below returns.
        var a = await offices.CreateContractorOfficeAsync(new ContractorOffice { Id = NewId(), UpdatedAt = 1 });
        var b = await offices.CreateContractorOfficeAsync(new ContractorOffice { Id = NewId(), UpdatedAt = 2 });

        a.IsActive = true;
        await offices.EditContractorOfficeAsync(a);
        Assert.True((await offices.GetContractorOfficeAsync(a.Id)).IsActive);

        // An empty parameter list adds no condition, so b appears among all offices.
        Assert.Contains(b.Id, (await offices.GetContractorOfficesAsync(IQueryParameter.Empty)).Select(o => o.Id));
        var mine = new Filter("ARRAY_CONTAINS(@ids, user.id)", "@ids", new[] { a.Id, b.Id });
        // Only a was activated, so the id filter plus the active filter leave a single office.
        Assert.Equal(a.Id, Assert.Single(await offices.GetContractorOfficesAsync(new() { mine, new UserIsActiveQueryParameter(true) })).Id);
        var page = await offices.GetContractorOfficesPaginateAsync(new() { mine }, 0, 1);
        // Of the two offices, page 0 of size 1 holds b, the one with the higher UpdatedAt.
        Assert.Equal((b.Id, 2), (Assert.Single(page.Data).Id, page.TotalCount));

        Assert.True((await offices.ActivateContractorOfficeAsync(b.Id, true)).IsActive);
        Assert.False((await offices.ActivateContractorOfficeAsync(a.Id, false)).IsActive);
        // Activating b and deactivating a swaps which office the same filters return.
        Assert.Equal(b.Id, Assert.Single(await offices.GetContractorOfficesAsync(new() { mine, new UserIsActiveQueryParameter(true) })).Id);
    }

    [Fact]
    public async Task Notifications()
    {
        var notes = Db.NotificationContainer();
        var to = NewId();
        var ids = new[] { NewId(), NewId(), NewId() };
        for (var i = 0; i < 3; i++)
            await Store("Notification", new Notification { Id = ids[i], Recipient = to, Created = i, IsRead = i == 0 });

        // Notifications come back newest Created first.
        Assert.Equal(new[] { ids[2], ids[1], ids[0] }, (await notes.GetAllNotificationAsync(to)).Select(n => n.Id));
        Assert.Equal(new[] { ids[2], ids[1] }, (await notes.GetAllUnReadNotificationAsync(to)).Select(n => n.Id));

        var note = await notes.GetNotificationAsync(ids[1], to);
        // A notification is found only together with its recipient; another recipient gets null.
        Assert.Null(await notes.GetNotificationAsync(ids[1], NewId()));
        note.IsRead = true;
        // Editing stamps Updated with a value above zero.
        Assert.True((await notes.EditNotificationAsync(note)).Updated > 0);
        Assert.Equal(ids[2], Assert.Single(await notes.GetAllUnReadNotificationAsync(to)).Id);

        // Marks all remaining notifications of the recipient as read.
        await notes.ReadAllNotificationAsync(to);
        Assert.Empty(await notes.GetAllUnReadNotificationAsync(to));
    }

    [Fact]
    public async Task EmailVerifications()
    {
        var codes = Db.EmailVerificationContainer();
        var a = new EmailVerification { Id = NewId(), PartitionId = "poEmailValidation" };
        var b = new EmailVerification { Id = NewId(), PartitionId = "poEmailValidation" };
        // Creating returns the id of the stored code.
        Assert.Equal(a.Id, await codes.CreateVerificationCodeAsync(a));
        Assert.Equal(b.Id, await codes.CreateVerificationCodeAsync(b));

        var stored = await codes.GetVerificationCodeAsync(a.Id);
        // The stored code expires 3600 after its creation time.
        Assert.Equal(3600, stored.ExpiredAt - stored.CreatedAt);
        stored.CreatedAt = stored.ExpiredAt = 0;
        Assert.Equal(a.Id, await codes.EditEmailVerificationAsync(stored));
        // Both stamps were zeroed before the edit, so an ExpiredAt above 3600 shows the edit
        // stamps it again.
        Assert.True((await codes.GetVerificationCodeAsync(a.Id)).ExpiredAt > 3600);

        Assert.True(await codes.DeleteAsync(a.Id));
        Assert.Null(await codes.GetVerificationCodeAsync(a.Id));
        // Deleting a leaves b in place.
        Assert.NotNull(await codes.GetVerificationCodeAsync(b.Id));
    }

    [Fact]
    public async Task KnowYourEverythingRecords()
    {
        var kyx = Db.KnowYourEverythingContainer();
        var (a, b) = (NewId(), NewId());
        // The id is stored trimmed, so the plain id finds it.
        await kyx.CreateKnowYourEverythingAsync(new KnowYourEverything { Id = " " + a + " " });
        await kyx.CreateKnowYourEverythingAsync(new KnowYourEverything { Id = b });
        Assert.Equal(a, (await kyx.GetKnowYourEverythingAsync(a))!.Id);
        Assert.Equal(b, (await kyx.EditKnowYourEverythingAsync(new KnowYourEverything { Id = b }))!.Id);
        // Editing a record that does not exist returns null.
        Assert.Null(await kyx.EditKnowYourEverythingAsync(new KnowYourEverything { Id = NewId() }));
    }

    [Fact]
    public async Task BuyerCarts()
    {
        var carts = Db.BuyerCartContainer();
        var (buyer, period) = (NewId(), NewId());
        // No Id is given; SaveAsync assigns one and a CreatedAt, and a different TokenType yields
        // a second cart.
        var a = await carts.SaveAsync(new BuyerCart { BuyerId = buyer, ProjectPeriodId = period, TokenType = "fcru" });
        var b = await carts.SaveAsync(new BuyerCart { BuyerId = buyer, ProjectPeriodId = period, TokenType = "vcru" });
        Assert.True(a.CreatedAt > 0 && a.Id != b.Id);

        b.ProjectPeriodId = period + "2";
        // Saving a cart that already has an Id updates it and stamps UpdatedAt.
        Assert.True((await carts.SaveAsync(b)).UpdatedAt > 0);
        Assert.Equal(a.Id, (await carts.GetAsync(period, buyer, "fcru")).Id);
        Assert.Equal(b.Id, (await carts.GetAsync(period + "2", buyer, "vcru")).Id);
        // A cart is found by period, buyer and token type together; b has moved to another period,
        // so this lookup is empty.
        Assert.Null(await carts.GetAsync(period, buyer, "vcru"));
        Assert.Equal(2, (await carts.GetCartsByBuyerAsync(buyer)).Count);

        // Deletion needs the buyer as well as the id.
        Assert.True(await carts.DeleteAsync(a.Id, buyer));
        Assert.Equal(b.Id, Assert.Single(await carts.GetCartsByBuyerAsync(buyer)).Id);
    }

    [Fact]
    public async Task BuyerOrders()
    {
        var orders = Db.BuyerOrderContainer();
        var (buyer, period) = (NewId(), NewId());
        var a = new BuyerOrder { BuyerId = buyer, ProjectPeriodId = period };
        var b = new BuyerOrder { BuyerId = buyer, ProjectPeriodId = period + "2" };
        var c = new BuyerOrder { BuyerId = NewId(), ProjectPeriodId = period };
        // CreateAsync returns only a bool, so the ids used below are the ones it writes onto these
        // objects.
        foreach (var o in new[] { a, b, c }) Assert.True(await orders.CreateAsync(o));

        b.ProjectPeriodId = period;
        Assert.True(await orders.UpdateAsync(b));
        Assert.True((await orders.GetItemAsync(b.Id, buyer)).UpdatedAt > 0);
        // An order is found only under its own buyer.
        Assert.Null(await orders.GetItemAsync(b.Id, c.BuyerId));

        Assert.Equal(new[] { a.Id, b.Id }.Order(), (await orders.GetOrdersByBuyerAsync(buyer)).Select(o => o.Id).Order());
        // After moving b the period holds a, b and c, across two buyers.
        Assert.Equal(3, (await orders.GetOrdersByProjectPeriodAsync(period)).Count);
        // The three new orders must all appear among every stored order.
        Assert.Subset((await orders.GetAllOrdersAsync()).Select(o => o.Id).ToHashSet(), new[] { a.Id, b.Id, c.Id }.ToHashSet());

        Assert.True(await orders.DeleteAsync(a.Id, buyer));
        Assert.Equal(b.Id, Assert.Single(await orders.GetOrdersByBuyerAsync(buyer)).Id);
    }

    [Fact]
    public async Task BuyerInterestApplications()
    {
        var apps = Db.BuyerInterestApplicationContainer();
        var tag = NewId();
        var a = await apps.CreateBuyerInterestApplicationAsync(new BuyerInterestApplication { Id = NewId(), Buyer = tag + "a", Status = "approved" });
        var b = await apps.CreateBuyerInterestApplicationAsync(new BuyerInterestApplication { Id = NewId(), Buyer = tag + "b" });
        // The "approved" passed at creation is dropped; a new application always starts as
        // Pending.
        Assert.Equal(BuyerInterestApplication.Statuses.Pending, a.Status);

        a.Status = "approved";
        a.IsActive = b.IsActive = true;
        await apps.EditBuyerInterestApplicationAsync(a);
        await apps.EditBuyerInterestApplicationAsync(b);
        Assert.Equal("approved", (await apps.GetBuyerInterestApplicationAsync(a.Id)).Status);
        Assert.Equal(b.Id, (await apps.GetBuyerInterestApplicationByBuyerIdAsync(tag + "b")).Id);
        Assert.Subset((await apps.GetAllBuyerInterestApplicationAsync()).Select(x => x.Id).ToHashSet(), new HashSet<string> { a.Id, b.Id });

        // Page 1 of size 1 holds one of the two tagged applications, while TotalCount counts both.
        var page = await apps.GetAllBuyerInterestApplicationAsync(new() { new Filter("STARTSWITH(buyer.buyer, @tag)", "@tag", tag) }, 1, 1);
        Assert.Equal(2, page.TotalCount);
        Assert.Contains(Assert.Single(page.Data).Id, new[] { a.Id, b.Id });
        Assert.Equal(2, await apps.GetCountAsync(new() { new Filter("STARTSWITH(buyer.buyer, @tag)", "@tag", tag) }));
    }

    /// <summary>
    /// Builds an active owner application with the given country and title and an empty area
    /// section.
    /// </summary>
    private static ProjectOwnerInterestApplication OwnerApplication(string country, string title) => new()
    {
        Id = NewId(), IsActive = true,
        ProjectOwner = new ProjectOwnerSection { Name = "Owner", Email = "owner@x" },
        ProjectDescription = new ProjectDescriptionSection { Title = title },
        ProjectAddress = new ProjectAddressSection { Country = country },
        ProjectArea = new ProjectAreaSection()
    };

    [Fact]
    public async Task ProjectOwnerInterestApplications()
    {
        var apps = Db.ProjectOwnerInterestApplicationContainer();
        // A fresh id as country keeps the country filters to this fact's three applications.
        var country = NewId();
        var a = (await apps.CreateProjectOwnerInterestApplicationAsync(OwnerApplication(country, "North Field")))!;
        var b = (await apps.CreateProjectOwnerInterestApplicationAsync(OwnerApplication(country, "South Field")))!;
        await apps.CreateProjectOwnerInterestApplicationAsync(OwnerApplication(country, "North Hill"));
        // New applications start "pending", and BoundariesUpdatedAt is set to CreatedAt.
        Assert.Equal(("pending", a.CreatedAt), (a.Status, a.ProjectArea.BoundariesUpdatedAt));

        b.Status = "approved";
        await apps.EditProjectOwnerInterestApplicationAsync(b);
        Assert.Equal("approved", (await apps.GetProjectOwnerInterestApplicationAsync(b.Id))!.Status);

        // "FIELD" matches "North Field" regardless of case and excludes "North Hill", and b is no
        // longer pending, so only a is left.
        var page = await apps.GetAllProjectOwnerInterestApplicationAsync(new() { new PIAFCountryQueryParameter(country), new PIAFStatusQueryParameter("pending"), new PIAFQueryParameter("FIELD") }, 0, 5);
        Assert.Equal((a.Id, 1), (Assert.Single(page.Data).Id, page.TotalCount));
        var all = await apps.GetAllProjectOwnerInterestApplicationAsync(new() { new PIAFCountryQueryParameter(country) }, 0, 2);
        // All three share the country; the page of size 2 holds two of them.
        Assert.Equal((2, 3), (all.Data.Count, all.TotalCount));

        var mine = new Filter("projectOwner.projectAddress.country = @country", "@country", country);
        // The custom filter reaches the country through projectOwner.projectAddress; with the
        // status filter, a and "North Hill" are counted.
        Assert.Equal(2, await apps.GetCountAsync(new() { mine, new ProjectOwnerIAFStatusQueryParameter("pending") }));
    }

    [Fact]
    public async Task InterestApplicationStoreAndSeeding()
    {
        var (b1, b2, p1) = (NewId(), NewId(), NewId());
        await Store("InterestApplication", new BuyerInterestApplication { Id = b1 });
        await Store("InterestApplication", new BuyerInterestApplication { Id = b2 });
        // Buyer and owner applications share one container; the queries below must keep the two
        // kinds apart.
        await Store("InterestApplication", new ProjectOwnerInterestApplication { Id = p1 });
        var buyers = (await Db.GetContainer().GetAllBuyerInterestApplication()).Select(x => x.Id).ToList();
        var owners = (await Db.GetContainer().GetAllProjectOwnerInterestApplication()).Select(x => x.Id).ToList();
        Assert.True(buyers.Contains(b1) && buyers.Contains(b2) && !buyers.Contains(p1));
        Assert.True(owners.Contains(p1) && !owners.Contains(b1));

        var seed = Db.SeedContainer();
        for (var i = 0; i < 2; i++)
        {
            // Seeding the same id twice replaces the record, so only one b1 exists and it holds
            // the second value.
            await seed.CreateBuyerInterestApplication(new BuyerInterestApplication { Id = b1, Buyer = "seed" + i });
            await seed.CreateProjectOwnerInterestApplication(new ProjectOwnerInterestApplication { Id = p1, Status = "seed" + i });
        }
        Assert.Equal("seed1", Assert.Single(await Db.BuyerInterestApplicationContainer().GetAllBuyerInterestApplicationAsync(), x => x.Id == b1).Buyer);
        Assert.Equal("seed1", (await Db.ProjectOwnerInterestApplicationContainer().GetProjectOwnerInterestApplicationAsync(p1))!.Status);

        var pm = Db.ProjectPMAccessContainer();
        var title = NewId();
        // Three manager records and one auditor share a title, each on its own project.
        var access = new[] { "manager", "manager", "manager", "auditor" }.Select(role => new ProjectPMAccess { Id = NewId(), ProjectId = NewId(), PmRole = role, Title = title }).ToList();
        foreach (var x in access) await pm.CreateProjectPMAccessAreaAsync(x);
        await seed.CreatePMAccess();
        var left = new List<ProjectPMAccess>();
        foreach (var x in access) left.AddRange((await pm.GetAllProjectPMAccessByProjectIdAsync(x.ProjectId, IQueryParameter.Empty))!);
        // After CreatePMAccess only one of the three managers remains beside the auditor.
        Assert.Equal(new[] { "auditor", "manager" }, left.Select(x => x.PmRole).Order());
    }

    [Fact]
    public async Task EmptyFiltersAddNoCondition()
    {
        var apps = Db.ProjectOwnerInterestApplicationContainer();
        var country = NewId();
        await apps.CreateProjectOwnerInterestApplicationAsync(OwnerApplication(country, "East"));
        await apps.CreateProjectOwnerInterestApplicationAsync(OwnerApplication(country, "West"));
        // An empty search adds no condition, so both applications of the country are counted.
        var page = await apps.GetAllProjectOwnerInterestApplicationAsync(new() { new PIAFQueryParameter(""), new PIAFCountryQueryParameter(country) }, 0, 1);
        Assert.Equal((1, 2), (page.Data.Count, page.TotalCount));
    }
}
