/*
 * Checks how webhook JSON fills extractedBirthDate: null becomes DateTime.MinValue, and a date
 * string is read as that date.
 */
using Newtonsoft.Json;
using Xunit;

namespace Zaldetor.Tests;

public class WebHookTests
{
    [Fact]
    public void WebhookBodyReadsBirthDateAndNullGivesMinValue()
    {
        // Here the null date sits inside the response object of a full body.
        var body = JsonConvert.DeserializeObject<WebhookResponseModel>(@"{""status"":""ok"",""response"":{""extractedBirthDate"":null}}")!;
        var born = JsonConvert.DeserializeObject<WebhookResponseData>(@"{""extractedBirthDate"":""1990-05-17T00:00:00""}")!;

        Assert.Equal(DateTime.MinValue, body.Response.ExtractedBirthDate);
        Assert.Equal(new DateTime(1990, 5, 17), born.ExtractedBirthDate);
    }
}
