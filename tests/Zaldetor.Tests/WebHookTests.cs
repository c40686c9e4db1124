using Newtonsoft.Json;
using Zaldetor.Web.UI.Shared.Responses.KYX;
using Xunit;

namespace Zaldetor.Tests;

public class WebHookTests
{
    [Fact]
    public void WebhookBodyAndKyxRepliesBindByTheirJsonNames()
    {
        var body = JsonConvert.DeserializeObject<WebhookResponseModel>(@"{""status"":""ok"",""response"":{""applicantStatus"":""approved"",
            ""extractedBirthDate"":null,""result"":{""Created Date"":1700000000,""Modified Date"":1700000100,""rejectLabels"":[""A"",""B""]}}}")!;
        var born = JsonConvert.DeserializeObject<WebhookResponseData>(@"{""extractedBirthDate"":""1990-05-17T00:00:00""}")!;
        var auth = JsonConvert.DeserializeObject<AuthResponse>(@"{""response"":{""token"":""t"",""user_id"":""u1"",""expires"":99}}")!;
        var applicant = JsonConvert.DeserializeObject<CreateApplicantResponse>(@"{""response"":{""nameFirst"":""Ada"",""nameLast"":""Byron""}}")!;

        Assert.Equal("approved", body.Response.ApplicantStatus);
        Assert.Equal(DateTime.MinValue, body.Response.ExtractedBirthDate);
        Assert.Equal(1700000000, body.Response.Result!.CreatedDate);
        Assert.Equal(1700000100, body.Response.Result.ModifiedDate);
        Assert.Equal(new[] { "A", "B" }, body.Response.Result.RejectLabels);
        Assert.Equal(new DateTime(1990, 5, 17), born.ExtractedBirthDate);
        Assert.Equal(("u1", 99L), (auth.Response.UserId, auth.Response.Expires));
        Assert.Equal(("Ada", "Byron", ""), (applicant.Response.FirstName, applicant.Response.LastName, applicant.VerificationLink));
    }
}
