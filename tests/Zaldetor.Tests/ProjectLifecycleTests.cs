/*
 * Integration tests for onboarding notes, design review plans and their change history, carbon
 * intensity scores, project periods, PM access records, credit claims and auditor communications,
 * each reached through the shared Cosmos service. Each fact creates its records under fresh ids,
 * then checks that keyed reads, field-level edits and patches, filtered lists and pages return
 * them. Filtered lists are checked for both their page contents and TotalCount. Two helpers build
 * related record sets: design review plans spread over periods, and credit claims sharing a
 * period, verifier and validator. Several facts check that deleting a record makes later reads
 * return null and later patches throw CosmosException.
 */
using Microsoft.Azure.Cosmos;
using Zaldetor.CosmosDB.Query;
using Zaldetor.CosmosDB.Query.CreditClaim;
using Zaldetor.CosmosDB.Query.ProjectInterestNote;
using Zaldetor.CosmosDB.Query.Projects;
using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.CreditClaims.Communication;
using Zaldetor.Model.Models.Projects.PDRP;
using Zaldetor.Model.ProjectPeriods;
using Zaldetor.Model.ProjectPeriods.Emissions;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Model.Users;
using Xunit;

namespace Zaldetor.Tests;

public class ProjectLifecycleTests
{
    /// <summary>
    /// Fresh ids keep each fact's queries limited to the records it created.
    /// </summary>
    private static string NewId() => Cosmos.NewId();

    // No filter class fits the plans' alias, so a host writes its own.
    private sealed class PdrpFilter(string field, object value) : IQueryParameter
    {
        public string GetQuery() => $"PDRP.{field} = @{field}";
        public Dictionary<string, object> GetParameters() => new() { { "@" + field, value } };
    }

    [Fact]
    public async Task OnboardingNotes()
    {
        var notes = Cosmos.Service.ProjectOnboardingContainer();
        var owner = NewId();
        var created = new List<ProjectInterestNote>();
        // The padded status shows that creation trims it, so the first note reads back as "draft".
        foreach (var status in new[] { " draft ", "draft" })
        {
            created.Add((await notes.CreateAsync(new ProjectInterestNote
            {
                Id = NewId(), ProjectId = NewId(), ProjectOwnerId = owner, PartitionId = owner, Status = status, ProjectManager = new(),
                ProjectLocation = new() { Country = "Kenya" }, ProjectDescription = new() { Description = "Rice", Ghg = new() { new() { Content = "CH4" } } },
                ProjectArea = new() { Fields = new() { new() } }
            }))!);
        }
        var a = created[0];
        Assert.Equal("draft", a.Status);
        a.Status = "sent";
        Assert.Equal("sent", (await notes.EditAsync(a))!.Status);
        Assert.Equal("sent", (await notes.GetAsync(a.Id, a.ProjectId))!.Status);

        // With index 0 the new field replaces the existing one, so the count stays 1.
        Assert.Single((await notes.PatchFieldAsync(a.Id, a.ProjectId, new(), 0))!.ProjectArea.Fields);
        // Without an index the field is appended, making 2.
        Assert.Equal(2, (await notes.PatchFieldAsync(a.Id, a.ProjectId, new()))!.ProjectArea.Fields.Count);
        // A field-level edit names the property path; the string inside the object is trimmed from
        // " Peru " to "Peru".
        Assert.Equal("Peru", (await notes.EditAsync(a.Id, a.ProjectId, new ProjectLocation { Country = " Peru " }, "projectLocation"))!.ProjectLocation.Country);
        // A plain string value is trimmed as well.
        Assert.Equal("approved", (await notes.EditAsync(a.Id, a.ProjectId, " approved ", "status"))!.Status);

        Assert.Equal(a.Id, (await notes.GetForProjectAsync(a.ProjectId, owner))!.Id);
        var view = (await notes.GetForPublicProjectAsync(a.ProjectId, owner))!;
        // The public view flattens country, description and the GHG contents into plain values.
        Assert.Equal(("Peru", "Rice", "CH4"), (view.Country, view.Description, Assert.Single(view.Ghg)));
        // Both notes share the owner as partition; the added status filter leaves only the
        // approved one.
        Assert.Equal(2, (await notes.GetAllAsync(new List<IQueryParameter> { new PinPartitionIdQueryParameter(owner) }))!.Count);
        Assert.Equal(a.Id, Assert.Single((await notes.GetAllAsync(new List<IQueryParameter> { new PinPartitionIdQueryParameter(owner), new PinStatusQueryParameter("approved") }))!).Id);

        Assert.True(await notes.DeleteAsync(a.Id, a.ProjectId));
        Assert.Null(await notes.GetAsync(a.Id, a.ProjectId));
        // After deletion a read returns null, but patches and field edits throw CosmosException.
        await Assert.ThrowsAsync<CosmosException>(() => notes.PatchFieldAsync(a.Id, a.ProjectId, new()));
        await Assert.ThrowsAsync<CosmosException>(() => notes.EditAsync(a.Id, a.ProjectId, new ProjectLocation(), "projectLocation"));
    }

    /// <summary>
    /// Creates one draft plan per listed period, with ClaimId "claim-" plus the period, so
    /// repeating a period gives two plans in it.
    /// </summary>
    private static async Task<List<ProjectDesignReviewPlan>> CreatePlansAsync(string projectId, params string[] periods)
    {
        var created = new List<ProjectDesignReviewPlan>();
        foreach (var period in periods)
        {
            created.Add((await Cosmos.Service.ProjectDesignReviewPlanContainer().CreateAsync(new ProjectDesignReviewPlan
            {
                Id = NewId(), ProjectId = projectId, ProjectPeriodId = period, ProjectOwnerId = "owner", Status = "draft", ClaimId = "claim-" + period,
                ProjectLocation = new() { Country = "Chile" }, ProjectDescription = new() { Description = "Soil", Ghg = new() { new() { Content = "CO2" } } },
                ProjectArea = new()
            }))!);
        }
        return created;
    }

    [Fact]
    public async Task DesignReviewPlans()
    {
        var plans = Cosmos.Service.ProjectDesignReviewPlanContainer();
        var (project, p1, p2) = (NewId(), NewId(), NewId());
        // p1 is passed twice, giving two plans there; created[2] is the single plan in p2.
        var created = await CreatePlansAsync(project, p1, p1, p2);
        var (a, b) = (created[0], created[2]);

        // A plan is read by its id together with its period.
        Assert.Equal(a.ClaimId, (await plans.GetAsync(a.Id, p1))!.ClaimId);
        // Reading by plan id alone needs no period.
        Assert.Equal(p2, (await plans.GetByPdrpIdAsync(b.Id))!.ProjectPeriodId);
        a.Status = "rejected";
        Assert.Equal("rejected", (await plans.EditAsync(a))!.Status);
        // The area started empty, so an appended field leaves exactly one.
        Assert.Single((await plans.PatchFieldAsync(b.Id, p2, new()))!.ProjectArea.Fields);
        Assert.Equal("Peru", (await plans.EditAsync(b.Id, p2, new ProjectLocation { Country = "Peru" }, "projectLocation"))!.ProjectLocation.Country);

        Assert.Equal(b.Id, (await plans.GetForProjectAsync(project, p2))!.Id);
        Assert.Equal(a.Id, (await plans.GetForProjectPeriodAsync(a.Id, project, p1))!.Id);
        var view = (await plans.GetForPublicProjectPeriodAsync(b.Id, project, p2))!;
        // The public view carries the ClaimId and flattens country and GHG contents.
        Assert.Equal(("Peru", "claim-" + p2, "CO2"), (view.Country, view.ClaimId, Assert.Single(view.Ghg)));
        // Only a was rejected, and only within p1.
        Assert.Equal(a.Id, Assert.Single((await plans.GetAllRejectedAsync(p1))!).Id);
        Assert.Equal(3, (await plans.GetAllAsync(new List<IQueryParameter> { new PdrpFilter("projectId", project) }))!.Count);
        // a is now rejected, so the status filter keeps two of the three project plans.
        Assert.Equal(2, (await plans.GetAllAsync(new List<IQueryParameter> { new PdrpFilter("projectId", project), new PdrpFilter("status", "draft") }))!.Count);

        Assert.True(await plans.DeleteAsync(a.Id, p1));
        Assert.Null(await plans.GetAsync(a.Id, p1));
        // A patch on the deleted plan throws instead of returning null.
        await Assert.ThrowsAsync<CosmosException>(() => plans.PatchFieldAsync(a.Id, p1, new()));
    }

    [Fact]
    public async Task DesignReviewPlanStringPatchIsTrimmedAndLatestIsNewest()
    {
        var plans = Cosmos.Service.ProjectDesignReviewPlanContainer();
        var project = NewId();
        var created = await CreatePlansAsync(project, NewId(), NewId());
        var (older, newer) = (created[0], created[1]);

        // Setting createdAt to 1 makes older certainly older than newer, since both were created
        // moments apart.
        Assert.Equal(1, (await plans.EditAsync(older.Id, older.ProjectPeriodId, 1, "createdAt"))!.CreatedAt);
        // Latest means highest CreatedAt.
        Assert.Equal(newer.Id, (await plans.GetLatestPDRPAsync(project))!.Id);
        // String values written through a field path are trimmed.
        Assert.Equal("approved", (await plans.EditAsync(newer.Id, newer.ProjectPeriodId, " approved ", "status"))!.Status);
    }

    [Fact]
    public async Task PlanChangeHistory()
    {
        var history = Cosmos.Service.PDRPChangeHistoryContainer();
        var period = NewId();
        var first = await history.CreateAsync(new PDRPChangeRecord { Id = NewId(), ProjectPeriodId = period });
        await history.CreateAsync(new PDRPChangeRecord { Id = NewId(), ProjectPeriodId = period });
        // Creation stamps RecordedAt.
        Assert.True(first.RecordedAt > 0);
        // A second record with the same id in the same period is rejected with CosmosException.
        await Assert.ThrowsAsync<CosmosException>(() => history.CreateAsync(new PDRPChangeRecord { Id = first.Id, ProjectPeriodId = period }));

        first.RecordedAt = 0;
        // Editing stamps RecordedAt again after it was zeroed.
        Assert.True((await history.EditAsync(first)).RecordedAt > 0);
        Assert.Equal(2, (await history.GetAllByProjectPeriodAsync(period)).Count);
        Assert.True(await history.DeleteAsync(first.Id, period));
        Assert.Single(await history.GetAllByProjectPeriodAsync(period));
    }

    [Fact]
    public async Task CarbonIntensityScores()
    {
        var scores = Cosmos.Service.CarbonIntensityScoreContainer();
        var pdrp = NewId();
        // " rice " is stored trimmed, so it is later found as "rice".
        var rice = await scores.CreateAsync(new CarbonIntensityScore { PdrpId = pdrp, Product = " rice " });
        await scores.CreateAsync(new CarbonIntensityScore { PdrpId = pdrp, Product = "wheat" });

        // A score is read by id, plan and product together.
        Assert.Equal(rice.Id, (await scores.GetAsync(rice.Id, pdrp, "rice"))?.Id);
        Assert.Equal(2, (await scores.GetListAsync(pdrp)).Count);
        var page = await scores.GetCISsAsync(1, 1, pdrp);
        // Arguments 1, 1 give one item while TotalCount counts both scores of the plan.
        Assert.Equal((2, 1), (page.TotalCount, page.Data.Count));

        rice.Product = "maize";
        await scores.EditAsync(rice);
        // After the product change, removal under the old product finds nothing and returns false.
        Assert.False(await scores.RemoveItemAsync(rice.Id, pdrp, "rice"));
        Assert.True(await scores.RemoveItemAsync(rice.Id, pdrp, "maize"));
        Assert.Equal("wheat", Assert.Single(await scores.GetListAsync(pdrp)).Product);
    }

    [Fact]
    public async Task ProjectPeriods()
    {
        var periods = Cosmos.Service.ProjectPeriodContainer();
        var (word, projectId, owner) = (NewId(), NewId(), NewId());
        var created = new List<ProjectPeriod>();
        // Three periods of one project; CreatedAt is 1, 2, 3 and UpdatedAt is ten higher, and two
        // countries end in "Peru" plus word.
        foreach (var (status, country, at) in new[] { ("listed", "Chile", 1), ("validated", "Peru", 2), ("draft", "Peru", 3) })
        {
            created.Add((await periods.CreateProjectPeriodAsync(new ProjectPeriod
            {
                Id = NewId(), ProjectId = projectId, Status = status, BaselineResults = new BaselineResults { Claim = 5 }, CreatedAt = at, UpdatedAt = at + 10,
                Project = new Project { Id = projectId, PartitionId = owner, ReadableId = "R-" + word, Title = $" Field {word} ", Address = new() { Country = country + word } },
                Pdrps = new() { new() { PdrpId = "plan-" + word, Status = "approved" } }
            }))!);
        }
        var draft = created[2];
        Assert.Equal("draft", (await periods.GetAsync(draft.Id, projectId))!.Status);
        // The draft period moves to "verified"; it stays in the Peru country list below.
        draft.Status = "verified";
        Assert.Equal("verified", (await periods.EditProjectPeriodAsync(draft))!.Status);
        Assert.Equal(draft.Id, (await periods.GetProjectPeriodByIdAsync(draft.Id))!.Id);
        Assert.Equal(projectId, (await periods.GetProjectPeriodAsync(projectId))!.ProjectId);
        // The owner lookup goes through Project.PartitionId.
        Assert.Equal(projectId, (await periods.GetProjectPeriodByOwnerIdAsync(owner))!.ProjectId);

        // Upper case against the padded " Field word " title shows the search ignores case.
        var search = new ProjectPeriodQueryParameter("FIELD " + word.ToUpper());
        // The empty search adds no condition; page 0 of size 2 gets two of the three.
        var all = await periods.GetProjectPeriodListAsync(0, 2, new List<IQueryParameter> { search, new ProjectPeriodQueryParameter("") });
        Assert.Equal((3, 2), (all.TotalCount, all.Data.Count));
        var validated = await periods.GetProjectPeriodListAsync(0, 10, new List<IQueryParameter> { search, new ProjectPeriodStatusListQueryParameter(new() { "validated" }) });
        // The list item carries the plan id as text and the validated period's stamps, 2 and 12.
        Assert.Equal(("plan-" + word, 1, 2L, 12L), (Assert.Single(validated.Data).Pdrps, validated.TotalCount, validated.Data[0].CreatedAt, validated.Data[0].UpdatedAt));
        var peru = await periods.GetPublicProjectPeriodListAsync(1, 1, new List<IQueryParameter> { search, new ProjectPeriodCountryListQueryParameter(new() { "Peru" + word }) });
        // Two periods match Peru plus word; page 1 of size 1 holds one, and its Claim of 5 is
        // taken from BaselineResults.
        Assert.Equal((2, 5.0, "Peru" + word), (peru.TotalCount, Assert.Single(peru.Data).Claim, peru.Data[0].Country));

        Assert.True(await periods.DeleteProjectPeriodAsync(draft.Id, projectId));
        // Deleting the verified period leaves two matching the search.
        Assert.Equal(2, (await periods.GetProjectPeriodListAsync(0, 10, new List<IQueryParameter> { search })).TotalCount);
    }

    [Fact]
    public async Task ProjectManagerAccess()
    {
        var access = Cosmos.Service.ProjectPMAccessContainer();
        var (manager, project, other) = (NewId(), NewId(), NewId());
        // The same manager leads this project and also another one, so a search by manager returns
        // two records.
        var lead = await access.CreateProjectPMAccessAreaAsync(new ProjectPMAccess { Id = NewId(), ProjectId = project, PmId = manager, PmRole = "manager", Country = "Chile" });
        var helper = await access.CreateProjectPMAccessAreaAsync(new ProjectPMAccess { Id = NewId(), ProjectId = project, PmId = NewId(), PmRole = "assistant", Country = "Peru" });
        await access.CreateProjectPMAccessAreaAsync(new ProjectPMAccess { Id = NewId(), ProjectId = other, PmId = manager, PmRole = "manager" });
        // An empty search adds no condition, so the lists below depend only on their other
        // filters.
        var noSearch = new ProjectPMAccessQueryParameter("");

        Assert.Equal("Peru", (await access.GetProjectPMAccessAsync(helper!.Id, project))!.Country);
        Assert.Equal(2, (await access.GetAllProjectPMAccessByPMIdAsync(manager, new List<IQueryParameter> { noSearch }))!.Count);
        // Of the two records on the project, only the helper's is in Peru.
        Assert.Equal(helper.Id, Assert.Single((await access.GetAllProjectPMAccessByProjectIdAsync(project, new List<IQueryParameter> { new ProjectPMAccessCountryQueryParameter("Peru"), noSearch }))!).Id);
        Assert.Equal(lead!.Id, (await access.GetProjectPMAccessByPMIdAsync(manager, project))!.Id);
        // The manager lookup returns the "manager" role record, not the assistant's.
        Assert.Equal(lead.Id, (await access.GetProjectPMAccessForManagerAsync(project))!.Id);

        Assert.True(await access.DeleteProjectPMAccessAsync(lead.Id, project));
        // Once the lead record is deleted, the project has no manager.
        Assert.Null(await access.GetProjectPMAccessForManagerAsync(project));
    }

    // Claims of one period with a title word; each has its own owner name.
    private static async Task<(string Word, string Period, string Verifier, string Validator, List<CreditClaim> Created)> CreateClaimsAsync(params string[] vcruStatuses)
    {
        // All claims share one period, verifier and validator, so the role queries see every claim
        // of a set.
        var (word, period, verifier, validator) = (NewId(), NewId(), NewId(), NewId());
        var created = new List<CreditClaim>();
        // The index n becomes CreatedAt and the owner name suffix, for example "Owner0 word".
        foreach (var (status, n) in vcruStatuses.Select((s, n) => (s, n)))
        {
            created.Add((await Cosmos.Service.CreditClaimContainer().CreateAsync(new CreditClaim
            {
                Id = NewId(), ProjectPeriodId = period, CreatedAt = n,
                Project = new Project { Title = "Field " + word, ProjectOwner = new UserShort { Name = $"Owner{n} {word}" } },
                VcruClaim = new VcruClaim { Status = status, Verifier = new UserShort { Id = verifier } },
                FcruClaim = new FcruClaim { Status = status == "pending" ? "pendingValidation" : status, Validator = new UserShort { Id = validator }, PdrpId = "plan" }
            }))!);
        }
        return (word, period, verifier, validator, created);
    }

    [Fact]
    public async Task CreditClaims()
    {
        var claims = Cosmos.Service.CreditClaimContainer();
        var (word, period, verifier, validator, created) = await CreateClaimsAsync("pending", "pending");
        var (first, second) = (created[0], created[1]);
        // New claims start active.
        Assert.True(first.IsActive);

        Assert.Equal(second.Id, (await claims.GetCreditClaimAsync(second.Id, period))!.Id);
        Assert.Equal(period, (await claims.GetCreditClaimByIdAsync(second.Id))!.ProjectPeriodId);
        // With two claims in the period, either may be returned.
        Assert.Contains((await claims.GetCreditClaimByProjectPeriodAsync(period))!.Id, new[] { first.Id, second.Id });
        Assert.Equal(2, (await claims.GetCreditClaimsByProjectPeriodAsync(period)).Count);

        var vcru = (await claims.GetVCRUCreditClaimsAsync(0, 1, verifier, new List<IQueryParameter>()))!;
        // Page 0 of size 1 holds second, the claim with CreatedAt 1, while TotalCount counts both.
        Assert.Equal((2, second.Id), (vcru.TotalCount, Assert.Single(vcru.Data).Id));
        var fcru = (await claims.GetFCRUCreditClaimsAsync(1, 1, validator, new List<IQueryParameter>()))!;
        // Page 1 of size 1 holds the other claim, first.
        Assert.Equal((2, first.Id), (fcru.TotalCount, Assert.Single(fcru.Data).Id));
        var named = new List<IQueryParameter> { new ClaimNameQueryParameter("FIELD " + word.ToUpper()) };
        // The upper-cased search still matches the title "Field word".
        Assert.Equal(2, (await claims.GetCreditClaimsAsync(0, 1, named))!.TotalCount);

        second.IsActive = false;
        Assert.False((await claims.EditAsync(second))!.IsActive);
        var active = (await claims.GetCreditClaimsAsync(0, 10, named))!;
        // The inactive claim drops out of both the page and TotalCount.
        Assert.Equal((1, first.Id), (active.TotalCount, Assert.Single(active.Data).Id));
    }

    [Fact]
    public async Task CreditClaimTotalsCountWhatTheirPagesReach()
    {
        var claims = Cosmos.Service.CreditClaimContainer();
        // The third claim is approved, so the verifier and validator lists count only the two
        // pending ones.
        var (word, _, verifier, validator, created) = await CreateClaimsAsync("pending", "pending", "approved");
        // The lower-case "owner0" matches "Owner0 word", the first claim's owner.
        var owner0 = new List<IQueryParameter> { new ClaimNameQueryParameter("owner0 " + word) };

        var vcru = (await claims.GetVCRUCreditClaimsAsync(0, 10, verifier, new List<IQueryParameter>()))!;
        Assert.Equal((2, 2), (vcru.TotalCount, vcru.Data.Count));
        vcru = (await claims.GetVCRUCreditClaimsAsync(0, 10, verifier, owner0))!;
        // The name filter narrows TotalCount as well as the page, to 1.
        Assert.Equal((1, created[0].Id), (vcru.TotalCount, Assert.Single(vcru.Data).Id));
        var fcru = (await claims.GetFCRUCreditClaimsAsync(0, 10, validator, new List<IQueryParameter>()))!;
        Assert.Equal((2, 2), (fcru.TotalCount, fcru.Data.Count));
        fcru = (await claims.GetFCRUCreditClaimsAsync(0, 10, validator, owner0))!;
        Assert.Equal((1, created[0].Id), (fcru.TotalCount, Assert.Single(fcru.Data).Id));
    }

    [Fact]
    public async Task AuditorCommunications()
    {
        var communications = Cosmos.Service.AuditorCommunication();
        // Both communications share one claim, auditor and program manager; the first is a draft.
        var (claim, auditor, manager) = (new CreditClaim { Id = NewId() }, NewId(), NewId());
        var created = new List<AuditorCommunication>();
        foreach (var draft in new[] { true, false })
        {
            created.Add(await communications.CreateAsync(new AuditorCommunication
            {
                Id = NewId(), Claim = claim, IsDraft = draft, Auditor = new UserShort { Id = auditor }, ProgramManager = new UserShort { Id = manager },
                Messages = new() { new() { Id = "m1" }, new() { Id = "m2" } }
            }));
        }
        var (draftOne, sent) = (created[0], created[1]);

        sent.Messages.Add(new() { Id = "m3" });
        // The edit stores the whole message list, which now has three entries.
        Assert.Equal(3, (await communications.EditAsync(sent)).Messages.Count);
        Assert.Equal(3, (await communications.GetCommunicationAsync(claim.Id, sent.Id)).Messages.Count);
        // Naming a message id returns the communication with only that message.
        Assert.Equal("m2", Assert.Single((await communications.GetCommunicationAsync(claim.Id, sent.Id, "m2")).Messages).Id);

        // true includes drafts and false leaves only the sent one, so the argument controls
        // whether drafts are listed.
        Assert.Equal(2, (await communications.GetCommunicationsAsync(claim.Id, true)).Count);
        Assert.Equal(sent.Id, Assert.Single(await communications.GetCommunicationsAsync(claim.Id, false)).Id);
        // Lookups by auditor and by program manager each find both communications.
        Assert.Equal(2, (await communications.GetCommunicationsAsync(auditor)).Count);
        Assert.Equal(2, (await communications.GetCommunicationsByPMAsync(manager)).Count);
        var page = await communications.GetCommunicationsAsync(1, 1, claim.Id);
        // Page 1 of size 1 holds one of the two communications, and TotalCount counts both.
        Assert.Equal((2, 1), (page.TotalCount, page.Data.Count));
        var sentPage = await communications.GetCommunicationsAsync(0, 10, claim.Id, false);
        Assert.Equal((1, sent.Id), (sentPage.TotalCount, Assert.Single(sentPage.Data).Id));

        // DeleteAsync returns the deleted communication.
        Assert.Equal(draftOne.Id, (await communications.DeleteAsync(draftOne.Id, claim.Id)).Id);
        Assert.Single(await communications.GetCommunicationsAsync(claim.Id, true));
    }
}
