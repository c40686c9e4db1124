/*
 * Defines the shape of a webhook JSON payload for Newtonsoft.Json: a status plus a response object
 * holding applicant status fields, a nested result, and personal details extracted from a
 * document. JsonProperty attributes map the JSON names, including ones that contain spaces, onto
 * C# properties.
 */
using Newtonsoft.Json;

public class WebhookResponseModel
{
    [JsonProperty("status")]
    public string? Status { get; set; }

    [JsonProperty("response")]
    public WebhookResponseData Response { get; set; }
}

public class WebhookResponseData
{
    [JsonProperty("applicantStatus")]
    public string? ApplicantStatus { get; set; }

    [JsonProperty("applicantActionStatus")]
    public string? ApplicantActionStatus { get; set; }

    [JsonProperty("result")]
    public WebhookResult? Result { get; set; } 

    [JsonProperty("extractedFirstName")]
    public string? ExtractedFirstName { get; set; }

    [JsonProperty("extractedLastName")]
    public string? ExtractedLastName { get; set; }

    /// <summary>
    /// A JSON null is skipped rather than assigned, so this non-nullable DateTime keeps
    /// default(DateTime) instead of failing deserialization. A missing field gives the same
    /// default.
    /// </summary>
    [JsonProperty("extractedBirthDate", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime ExtractedBirthDate { get; set; }

    [JsonProperty("documentCountry")]
    public string? DocumentCountry { get; set; }

    [JsonProperty("extractedStreetNum")]
    public string? ExtractedStreetNum { get; set; }

    [JsonProperty("extractedStreet")]
    public string? ExtractedStreet { get; set; }

    [JsonProperty("extractedCity")]
    public string? ExtractedCity { get; set; }

    [JsonProperty("extractedState")]
    public string? ExtractedState { get; set; }

    [JsonProperty("extractedPostCode")]
    public string? ExtractedPostCode { get; set; }
}

public class WebhookResult
{
    /// <summary>
    /// These keys contain spaces and are matched only through JsonProperty. A missing value leaves
    /// 0.
    /// </summary>
    [JsonProperty("Modified Date")]
    public long ModifiedDate { get; set; }

    [JsonProperty("Created Date")]
    public long CreatedDate { get; set; }

    [JsonProperty("reviewAnswer")]
    public string? ReviewAnswer { get; set; }

    [JsonProperty("applicant")]
    public string? Applicant { get; set; }

    [JsonProperty("company")]
    public string? Company { get; set; }

    [JsonProperty("rejectLabels")]
    public string[]? RejectLabels { get; set; }

    [JsonProperty("verification")]
    public string? Verification { get; set; }
}
