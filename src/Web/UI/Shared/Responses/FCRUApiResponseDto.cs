using Zaldetor.Model.CreditClaims;
using Zaldetor.Model.MinsUnit;
using Zaldetor.Model.Projects;
using Zaldetor.Model.Projects.PDRP;
using Zaldetor.Model.Projects.PIN;
using Zaldetor.Web.UI.Shared.Responses.Base;
using System.Collections.Generic;
using Zaldetor.Model.Settings;
using Zaldetor.Model.Measurements;

namespace Zaldetor.Web.UI.Shared.Responses;

/// <summary>
/// Class FCRUApiResponseDto.
/// </summary>
public class FCRUApiResponseDto : ApiResponseDto
{
    /// <summary>
    /// Gets or sets the CreditClaim.
    /// </summary>
    public CreditClaim CreditClaim { get; set; }

    /// <summary>
    /// Gets or sets the ProjectInterestNote.
    /// </summary>
    public ProjectInterestNote ProjectInterestNote { get; set; }

    /// <summary>
    /// Gets or sets the Project.
    /// </summary>
    public Project Project { get; set; }

    /// <summary>
    /// Gets or sets the Pdrp.
    /// </summary>
    public ProjectDesignReviewPlan Pdrp { get; set; }

    /// <summary>
    /// Gets or sets the MinsUnit.
    /// </summary>
    public MinsUnit MinsUnit { get; set; }

    /// <summary>
    /// Gets or sets the DataQualityManagement.
    /// </summary>
    public DataQualityManagement DataQualityManagement { get; set; }

    /// <summary>
    /// Gets or sets the Measurements.
    /// </summary>
    public List<Measurement> Measurements { get; set; }
}
