/*
 * Builds slash-separated file paths for documents by joining the given identifiers and names into
 * fixed folder layouts, with no I/O and no shared state, so calls can come in any order. Project
 * documents sit under the project id, either per pin ({project}/pin/{pin}/...) or per period and
 * PDRP ({project}/period/{period}/pdrp/{pdrp}/...), while device records sit under the MINS unit
 * id. Most methods end in a fixed file name; those that take a caller's file name either copy it
 * verbatim or first clean it up. Identifiers are not checked, so a null id becomes an empty
 * segment, while a null file name passed to a normalizing method throws.
 */
using System;

namespace Zaldetor.Web.UI.Shared.Constants;

/// <summary>
/// Every member is a pure static function of its arguments; segments are joined with '/' and no
/// result is checked against an existing file.
/// </summary>
public static class FilePathConstructor 
{
    public static string GetInterestApplicationBoundariesPath(string piaId) {
        return piaId + "/boundaries.zip";
    }
    /// <summary>
    /// The file name is appended unchanged, keeping spaces and case; the certified-document path
    /// below builds the identical string, so both kinds share one folder per id and equal names map
    /// to one path.
    /// </summary>
    public static string GetBuyerAuthorizationDocumentPath(string id, string fileName) {
        return id + "/" + fileName;
    }

    public static string GetBuyerCertifiedDocumentPath(string id, string fileName) {
        return id + "/" + fileName;
    }

    /// <summary>
    /// Pin-level files live under {project}/pin/{pin}/, e.g. project "p1" and pin "7" give
    /// "p1/pin/7/projectOwnerGovId.pdf".
    /// </summary>
    public static string GetProjectOwnerGovIdPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/projectOwnerGovId.pdf";
    }

    /// <summary>
    /// The index is written as given between fixed parts, so index "2" yields
    /// "propertyOwner_2_GovId.pdf"; each index gets its own file in the same pin folder.
    /// </summary>
    public static string GetPropertyOwnerGovIdPath(string projectId, string pinId, string index) {
        return $"{projectId}/pin/{pinId}/propertyOwner_{index}_GovId.pdf";
    }
    /// <summary>
    /// Unlike the project paths, this result starts with '/', e.g. id "abc" gives
    /// "/abc/results/maps/c_distribution.pdf".
    /// </summary>
    public static string GetCDistributionPath(string id) {
        return "/"+ id + "/results/maps/" + "c_distribution.pdf";
    }

    public static string GetProjectManagerGovIdPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/projectManagerGovId.pdf";
    }

    public static string GetProjectPartiesGovIdPath(string projectId, string pinId, string index) {
        return $"{projectId}/pin/{pinId}/party_{index}_GovId.pdf";
    }

    /// <summary>
    /// The field id is its own folder under fields/, so a field's ownership and permission
    /// documents sit side by side.
    /// </summary>
    public static string GetProjectAreaOwnershipDocumentsPath(string projectId, string pinId, string fieldId) {
        return $"{projectId}/pin/{pinId}/fields/{fieldId}/ownership.pdf";
    }

    public static string GetProjectAreaPermissionDocumentsPath(string projectId, string pinId, string fieldId) {
        return $"{projectId}/pin/{pinId}/fields/{fieldId}/permission.pdf";
    }

    /// <summary>
    /// The file name is lowercased and each space becomes an underscore before joining, e.g. "North
    /// Field.ZIP" becomes "north_field.zip"; a null file name throws before any path is built.
    /// </summary>
    public static string GetProjectAreaBoundariesPath(string projectId, string pinId, string fieldId, string filename) {
        return $"{projectId}/pin/{pinId}/fields/{fieldId}/boundaries/{filename.ToLower().Replace(" ", "_")}";
    }

    /// <summary>
    /// Same normalization as the boundaries path but under excluded/, so an included and an
    /// excluded upload with the same name do not collide.
    /// </summary>
    public static string GetProjectAreaExcludedBoundariesPath(string projectId, string pinId, string fieldId, string filename) {
        return $"{projectId}/pin/{pinId}/fields/{fieldId}/excluded/{filename.ToLower().Replace(" ", "_")}";
    }

    public static string GetProjectPriorConditionsPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/priorConditions.zip";
    }

    public static string GetProjectRegulationPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/regulation.pdf";
    }

    public static string GetPinPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/pin.pdf";
    }

    public static string GetSignedPinPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/pinSigned.pdf";
    }

    public static string GetSignedPinRegistryPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/pinSignedRegistry.pdf";
    }

    public static string GetAgreementPath(string projectId) {
        return projectId + "/agreement.pdf";
    }

    public static string GetSignedAgreementPath(string projectId) {
        return projectId + "/agreementSigned.pdf";
    }

    /// <summary>
    /// Ends with '/', unlike the file paths above, so a file name can be appended directly to get a
    /// path inside this pin's folder.
    /// </summary>
    public static string GetPinFolderPath(string projectId, string pinId) {
        return projectId + "/pin/" + pinId + "/";
    }

    /// <summary>
    /// Period-level counterpart of the pin folder, also ending with '/'; the four-argument overload
    /// below appends a name instead.
    /// </summary>
    public static string GetPdrpFolderPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/";
    }

    /// <summary>
    /// Trims outer whitespace and turns inner spaces into underscores but keeps case, so " Soil
    /// Carbon " gives ".../cis/Soil_Carbon" with no trailing slash.
    /// </summary>
    public static string GetCisFolderPath(string projectId, string projectPeriodId, string pdrpId, string productName) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/cis/{productName.Trim().Replace(" ", "_")}";
    }

    /// <summary>
    /// The file name is appended verbatim, without the lowercasing the other upload paths apply.
    /// </summary>
    public static string GetPdrpFolderPath(string projectId, string projectPeriodId, string pdrpId, string filename) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/{filename}";
    }

    /// <summary>
    /// The GovId and field methods below mirror the pin-level ones, with
    /// {project}/period/{period}/pdrp/{pdrp}/ in place of {project}/pin/{pin}/ and the same file
    /// names.
    /// </summary>
    public static string GetPdrpProjectOwnerGovIdPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/projectOwnerGovId.pdf";
    }

    public static string GetPdrpPropertyOwnerGovIdPath(string projectId, string projectPeriodId, string pdrpId, string index) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/propertyOwner_{index}_GovId.pdf";
    }

    public static string GetPdrpProjectManagerGovIdPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/projectManagerGovId.pdf";
    }

    public static string GetPdrpProjectPartyGovIdPath(string projectId, string projectPeriodId, string pdrpId, string index) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/party_{index}_GovId.pdf";
    }

    /// <summary>
    /// Here the field folder is named by index rather than by field id, e.g. index "0" gives
    /// ".../fields/0/ownership.pdf".
    /// </summary>
    public static string GetPdrpProjectAreaOwnershipDocumentsPath(string projectId, string projectPeriodId, string pdrpId, string index) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/fields/{index}/ownership.pdf";
    }

    public static string GetPdrpProjectAreaPermissionDocumentsPath(string projectId, string projectPeriodId, string pdrpId, string index) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/fields/{index}/permission.pdf";
    }

    public static string GetPdrpProjectPriorConditionsPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/priorConditions.zip";
    }

    /// <summary>
    /// Normalizes like the boundary paths: "QA Log.CSV" becomes
    /// ".../dataQualityRecords/qa_log.csv".
    /// </summary>
    public static string GetPdrpProjectManagingDataQualityPath(string projectId, string projectPeriodId, string pdrpId, string fileName) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/dataQualityRecords/{fileName.ToLower().Replace(" ", "_")}";
    }

    public static string GetPdrpProjectRegulationPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/regulation.pdf";
    }

    public static string GetPdrpProjectAreaBoundariesPath(string projectId, string projectPeriodId, string pdrpId, string index, string filename) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/fields/{index}/boundaries/{filename.ToLower().Replace(" ", "_")}";
    }

    public static string GetPdrpProjectAreaExcludedBoundariesPath(string projectId, string projectPeriodId, string pdrpId, string index, string filename) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/fields/{index}/excluded/{filename.ToLower().Replace(" ", "_")}";
    }
    public static string GetPdrpProjectOwnerPoliciesPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/poPolicies.pdf";
    }

    /// <summary>
    /// Signed contract and signed pin keep the pin-level names agreementSigned.pdf and
    /// pinSigned.pdf, now scoped to one PDRP.
    /// </summary>
    public static string GetPdrpSignedContractPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/agreementSigned.pdf";
    }

    public static string GetPdrpSignedPinPath(string projectId, string projectPeriodId, string pdrpId) {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpId}/pinSigned.pdf";
    }

	public static string GetAuditorReportPath(string projectId, string projectPeriodId, string pdrpVersion)
	{
		 return projectId + "/period/" + projectPeriodId +  "/claim/" + "auditorReport.pdf";
	}

	public static string GetAuditorCommentsPath(string projectId, string projectPeriodId, string pdrpVersion)
	{
		 return projectId + "/period/" + projectPeriodId +  "/claim/" + "auditorComments.pdf";
	}

	/// <summary>
	/// A null or empty uploadFileName falls back to reportDocument.pdf, otherwise the name is
	/// appended unchanged; e.g. ("u1", "m9", null) gives "u1/maintenance/m9/reportDocument.pdf".
	/// </summary>
	public static string GetMinsUnitMaintenanceRecordPath(string minsUnitId, string maintenanceRecordId, string uploadFileName = null)
	{
		return $"{minsUnitId}/maintenance/{maintenanceRecordId}/" + (string.IsNullOrEmpty(uploadFileName) ? "reportDocument.pdf" : uploadFileName);
	}
    /// <summary>
    /// Starts with '/', and the part id forms its own folder holding a fixed Path.txt.
    /// </summary>
    public static string GetMeasurementPath(string measurementId, string measurementPartId) {
		return $"/{measurementId}/{measurementPartId}/Path.txt";
    }

	/// <summary>
	/// The file name is fixed and contains spaces and a hyphen; nothing here normalizes it.
	/// </summary>
	public static string GetMeasurementCarbonPath(string measurementId)
	{
		return "/" + measurementId + "/results/Carbon - 3.5 minute.csv";
	}


	/// <summary>
	/// The upload name is appended verbatim under the formula's maintenance record folder.
	/// </summary>
	public static string GetFormulaMaintenanceRecordPath(string minsUnitId, string formulaId, string maintenanceRecordId, string uploadFileName)
	{
		return $"{minsUnitId}/formula/{formulaId}/maintenance/{maintenanceRecordId}/{uploadFileName}";
	}

	public static string GetAreaCalculationMaintenanceRecordPath(string minsUnitId, string areaCalculationId, string maintenanceRecordId)
	{
		return $"{minsUnitId}/areaCalculation/{areaCalculationId}/maintenance/{maintenanceRecordId}/reportDocument.pdf";
	}

	public static string GetAreaCalculationProgramPath(string minsUnitId, string areaCalculationId, string uploadFileName)
	{
		return $"{minsUnitId}/areaCalculation/{areaCalculationId}/{uploadFileName}";
	}

	/// <summary>
	/// The version argument fills the pdrp segment, and the validation documents below share the
	/// claim/fcru/ folder, differing only by file name.
	/// </summary>
	public static string GetValidationReportPath(string projectId, string projectPeriodId, string pdrpVersion)
	{
		return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpVersion}/claim/fcru/validationReport.pdf";
	}

    public static string GetValidationReportRegistryPath(string projectId, string projectPeriodId, string pdrpVersion)
    {
        return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpVersion}/claim/fcru/validationReportRegistry.pdf";
    }

    public static string GetValidationCertificatePath(string projectId, string projectPeriodId, string pdrpVersion)
	{
		return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpVersion}/claim/fcru/validationCertificate.pdf";
	}

	public static string GetTechnicalReviewPath(string projectId, string projectPeriodId, string pdrpVersion)
	{
		return $"{projectId}/period/{projectPeriodId}/pdrp/{pdrpVersion}/claim/fcru/technicalReview.pdf";
	}

	public static string GetAreaCalculationProgramMaintenancePath(string minsUnitId, string areaCalculationId, string maintenanceRecordId, string fileName)
	{
		return $"{minsUnitId}/areaCalculation/{areaCalculationId}/maintenance/{maintenanceRecordId}/{fileName}";
	}

	/// <summary>
	/// Neutron detector and GPS records put the record id directly under the component folder, with
	/// no maintenance/ segment, and keep the upload name as given.
	/// </summary>
	public static string GetNeutronDetectorMaintenanceRecordPath(string minsUnitId, string maintenanceRecordId, string uploadFileName)
	{
		return $"{minsUnitId}/neutronDetector/{maintenanceRecordId}/{uploadFileName}";
	}

	public static string GetGPSMaintenanceRecordPath(string minsUnitId, string maintenanceRecordId, string uploadFileName)
	{
		return $"{minsUnitId}/gps/{maintenanceRecordId}/{uploadFileName}";
	}

	/// <summary>
	/// The detector's own report and each of its maintenance reports share the name
	/// reportDocument.pdf and differ only by folder.
	/// </summary>
	public static string GetDetectorRecordPath(string minsUnitId, string detectorId)
	{
		return minsUnitId + "/detector/" + detectorId + "/reportDocument.pdf";
	} 

	/// <summary>
	/// The pattern matches '!' through '/', ';' through '@', parentheses and space; each match
	/// except '.' becomes '_', so letters and digits stay and a '/' in the name cannot add a
	/// folder. For example "Report v1.2 (final).pdf" becomes "Report_v1.2__final_.pdf".
	/// </summary>
	public static string GetAuditorCommunicationPath(string projectId, string projectPeriodId, string communicationId, string messageId, string fileName, bool isDraft)
	{
		var cleanFileName = System.Text.RegularExpressions.Regex.Replace(fileName, @"[!-\/;-@() ]", m => m.Value == "." ? m.Value : "_");
		// Drafts go to {communication}/draft/ and ignore messageId, while sent files go to
		// {communication}/{message}/, so a draft and a sent file with the same name land in
		// different folders.
		return $"{projectId}/period/{projectPeriodId}/claim/{communicationId}/{(isDraft ? "draft/" + cleanFileName : messageId +"/" + cleanFileName)}";
	}

	public static string GetDetectorMaintenanceRecordPath(string minsUnitId, string detectorId, string maintenanceRecordId)
	{
		return $"{minsUnitId}/detector/{detectorId}/maintenance/{maintenanceRecordId}/reportDocument.pdf";
	}



	#region cert paths

	public static string GetNeutronGeneratorCertificatePath(string minsUnitId)
	{
		return minsUnitId + "/neutronGenerator/certificate.pdf";
	}

	public static string GetCalibrationCertificatePath(string minsUnitId)
	{
		return minsUnitId + "/calibration/certificate.pdf";
	}

	public static string GetNeutronGeneratorReportPath(string minsUnitId)
	{
		return minsUnitId + "/neutronGenerator/reportDocument.pdf";
	}


	/// <summary>
	/// There is no maintenance/ segment here, unlike the old/new certificate paths below, so this
	/// file sits directly under neutronGenerator/{record}/.
	/// </summary>
	public static string GetNeutronGeneratorCertificateMaintenanceRecordPath(string minsUnitId, string maintenanceRecordId)
	{
		return minsUnitId + "/neutronGenerator/" + maintenanceRecordId + "/certificate.pdf"; 
	}

	/// <summary>
	/// Old and new certificates of one maintenance record share that record's folder and differ
	/// only by the old/ or new/ subfolder.
	/// </summary>
	public static string GetNeutronGeneratorOldCertificateMaintenancePath(string minsUnitId, string maintenanceRecordId)
	{
		return minsUnitId + "/neutronGenerator/maintenance/" + maintenanceRecordId + "/old/certificate.pdf";
	}

	/// <summary>
	/// The record id becomes the file name itself, e.g. unit "u1" and record "m4" give
	/// "u1/calibration/maintenance/m4.pdf", rather than a folder as in the neutron generator paths.
	/// </summary>
	public static string GetCalibrationCertificateMaintenancePath(string minsUnitId, string maintenanceRecordId)
	{
		return minsUnitId + "/calibration/maintenance/" + maintenanceRecordId + ".pdf";
	}

	public static string GetNeutronGeneratorNewCertificateMaintenancePath(string minsUnitId, string maintenanceRecordId)
	{
		return minsUnitId + "/neutronGenerator/maintenance/" + maintenanceRecordId + "/new/certificate.pdf";
	}

	#endregion
}
