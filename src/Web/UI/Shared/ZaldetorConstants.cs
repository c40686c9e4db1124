/*
 * Holds the string and numeric constants the web UI shares: relative API route paths grouped by
 * resource under Api, error codes paired with messages for users, display titles, bundle and token
 * names, multipliers for a PDRP report, and upload size limits in bytes. Everything except
 * FileMaxSizes is a const, so its value is copied into every compiled caller and a change takes
 * effect only after those callers are rebuilt. Several routes in one group hold identical paths,
 * so the string alone does not tell those operations apart.
 */
namespace Zaldetor.Web.UI.Shared
{
    /// <summary>
    /// Only nested classes live here, so reach a value through the full nesting, for example
    /// ZaldetorConstants.Api.MinsUnit.GPS.Get, because member names such as Get, Edit and Create
    /// repeat across groups.
    /// </summary>
    public class ZaldetorConstants
    {
        /// <summary>
        /// Every route is relative with no leading slash, so when it is resolved against a base
        /// address ending in a slash it is appended to that base path rather than replacing it;
        /// "api/user" against a base path "/app/" becomes "/app/api/user".
        /// </summary>
        public class Api
        {
            public class Users
            {
                /// <summary>
                /// GetUser and CreateUser share "api/user". Users also mixes prefixes:
                /// "api/users/all", "api/user-reset", "api/user-email" and "api/buyer/user" lie
                /// outside the "api/user/" tree, so a search for one prefix misses them.
                /// </summary>
                public const string GetUser = "api/user";
                public const string CreateUser = "api/user";
                public const string CreateBuyerUser = "api/buyer/user";
                public const string EditUser = "api/user/edit";
                /// <summary>
                /// Contractor office routes name the action in the last segment (edit, create, get,
                /// activate), while GetContractorOffices uses the separate plural path.
                /// </summary>
                public const string EditContractorOffice = "api/user/contractor-office/edit";
                public const string CreateContractorOffice = "api/user/contractor-office/create";
                public const string GetProjectOwner = "api/user/project-owner";
                public const string GetProjectOwnerByEmail = "api/user/project-owner/email";
                public const string GetContractor = "api/user/contractor";
                public const string GetContractorOffice = "api/user/contractor-office/get";
                public const string GetProgramManager = "api/user/program-manager";
                public const string GetProgramManagers = "api/user/program-managers";
                public const string GetAuditor = "api/user/auditor";
                public const string GetBuyer = "api/user/buyer";
                public const string GetOperator = "api/user/operator";
                public const string GetAdmin = "api/user/admin";
                public const string Activate = "api/user/activate";
                public const string RevokeUserSessions = "api/user/revoke-sessions";
                public const string ActivateContractorOffice = "api/user/contractor-office/activate";
                public const string GetAuditors = "api/user/auditors";
                public const string GetOperators = "api/user/operators";
                public const string GetContractors = "api/user/contractors";
                public const string GetContractorOffices = "api/user/contractor-offices";
                public const string AllUsers = "api/users/all";
                public const string ResetPassword = "api/user-reset";
                public const string GetUserByEmail = "api/user-email";
            }

            public class Projects
            {
                /// <summary>
                /// The public route sits under "api/public/project" rather than "api/project", and
                /// GetProject and EditProject share the same "api/project" string.
                /// </summary>
                public const string GetPublicProject = "api/public/project";
                public const string GetProject = "api/project";
                public const string EditProject = "api/project";
                public const string CreateProject = "api/project/create";
                /// <summary>
                /// This path is a prefix of ProjectArea.GetForProject's path, so the two groups
                /// share one "api/project-area" tree although they live in different classes.
                /// </summary>
                public const string DeleteProjectArea = "api/project-area";
                public const string GetProjectsProjectOwner = "api/projects/project-owner";
                public const string GetProjectsAuditor = "api/projects/auditor";
                public const string GetProjectsProgramManager = "api/projects/program-manager";
                /// <summary>
                /// Extends GetProjectsProjectOwner's path with "/paginate"; each is a separate
                /// literal, so editing the shared segment in one leaves the other unchanged.
                /// </summary>
                public const string GetProjectsProjectOwnerPaginate = "api/projects/project-owner/paginate";
                public const string GetProjects = "api/projects";
            }

            public class Files
            {
                /// <summary>
                /// GetFileContent, GetDocumentFileContent and GetBuyerFileContent differ only in
                /// the segment before "file"; Measurement, PIAF and MinsUnit define further file
                /// routes of their own.
                /// </summary>
                public const string GetFileContent = "api/file";
                public const string GetDocumentFileContent = "api/document/file";
                public const string GetBuyerFileContent = "api/buyer/file";
                public const string SaveWithSnapshot = "api/save-with-snapshot";
                /// <summary>
                /// SaveWithSnapshotMinsUnit extends SaveWithSnapshot's path, while
                /// ReplaceFilesMinsUnit and CopyFilesMinsUnit sit under "api/mins-unit/", the
                /// MinsUnit group's prefix, so the class grouping does not follow the path tree.
                /// </summary>
                public const string SaveWithSnapshotMinsUnit = "api/save-with-snapshot/mins-unit";
                public const string ReplaceFilesMinsUnit = "api/mins-unit/replace-files";
                public const string CopyFilesMinsUnit = "api/mins-unit/copy-files";
                /// <summary>
                /// RestoreSnapshots and DeleteSnapshots use singular segments ("restore-snapshot",
                /// "delete-snapshot") though the member names are plural; the string, not the name,
                /// is what is sent.
                /// </summary>
                public const string RestoreSnapshots = "api/restore-snapshot";
                public const string DeleteSnapshots = "api/delete-snapshot";
                public const string DeleteBlobs = "api/delete-blobs";
                public const string RemoveExcessive = "api/remove-excessive";
                public const string CopyPinToPdrp = "api/copy-pin-to-pdrp";
                public const string CopyOldPdrpToNewPdrp = "api/copy-old-pdrp-to-new-pdrp";
                public const string ZipRequestedRecords = "api/zip-requested-records";
                public const string ScanResultMaps = "api/scan-result-maps";

            }

            public class PDF
            {
                /// <summary>
                /// Report routes are flat "api/..." paths, except the maintenance-record routes,
                /// which nest under "api/mins-unit/" beside the MinsUnit group's own routes.
                /// </summary>
                public const string IndependentReviewReport = "api/independent-review";
                public const string ValidationReport = "api/validation-report";
                public const string ProjectApplication = "api/project-application";
                public const string PdrpPlan = "api/pdrp-plan";
                public const string PdrpPlanByClaim = "api/pdrp-plan-by-claim";
                public const string MrvPdf = "api/mrv-pdf";
                public const string BuyerInvoice = "api/buyer-invoice-pdf";
                public const string CisPdf = "api/cis-pdf";
                public const string MinsUnitMaintenanceRecord = "api/mins-unit/maintenance-record";
                /// <summary>
                /// This path uses "area-calculation" in the singular, while
                /// MinsUnit.GetAreaCalculationMaintenances uses "area-calculations"; they are
                /// separate literals and each stays exactly as written.
                /// </summary>
                public const string AreaCalculationMaintenanceRecord = "api/mins-unit/area-calculation/maintenance-record";
                public const string GPSMaintenanceRecord = "api/mins-unit/gps/maintenance-record";
                public const string NeutronDetectorMaintenanceRecord = "api/mins-unit/neutron-detector/maintenance-record";
                public const string NeutronGeneratorMaintenanceRecord = "api/mins-unit/neutron-generator/maintenance-record";
            }

            public class MinsUnit
            {
                /// <summary>
                /// Create is "api/mins-unit", and every other route in this group and its nested
                /// groups continues with "api/mins-unit/", except MinsUnitDocumentFile, whose path
                /// is "api/mins-unit-document/file".
                /// </summary>
                public const string Create = "api/mins-unit";
                public const string GetList = "api/mins-unit/all";
                public const string Get = "api/mins-unit/get";
                public const string GetMinsUnitMaintenances = "api/mins-unit/maintenances";
                public const string GetAreaCalculationMaintenances = "api/mins-unit/area-calculations/maintenances";
                public const string GetDensityMeterMaintenances = "api/mins-unit/density-meter/maintenances";
                public const string Edit = "api/mins-unit/edit";
                public const string MinsUnitFile = "api/mins-unit/file";
                public const string MinsUnitDocumentFile = "api/mins-unit-document/file";

                /// <summary>
                /// Nested groups reuse Create, Edit and Get as names, so importing two of them with
                /// using static makes those short names ambiguous.
                /// </summary>
                public class AreaCalculation
                {
                    public const string Create = "api/mins-unit/area-calculation/create";
                    public const string Edit = "api/mins-unit/area-calculation/edit";
                }

                public class Calibration
                {
                    public const string Create = "api/mins-unit/calibration/create";
                    public const string Edit = "api/mins-unit/calibration/edit";
                    public const string GetCalibrationMaintenances = "api/mins-unit/calibration/maintenances";
                }

                public class Element
                {
                    /// <summary>
                    /// Element alone has an Activate route, and its list path ends in "get-list"
                    /// where Detector uses "get-all".
                    /// </summary>
                    public const string GetAll = "api/mins-unit/element/get-list";
                    public const string Get = "api/mins-unit/element/get";
                    public const string Activate = "api/mins-unit/element/activate";
                    public const string Create = "api/mins-unit/element/create";
                    public const string Edit = "api/mins-unit/element/edit";
                }

                public class Detector
                {
                    public const string Edit = "api/mins-unit/detector/edit";
                    public const string Create = "api/mins-unit/detector/create";
                    public const string GetAll = "api/mins-unit/detector/get-all";
                    /// <summary>
                    /// The maintenance routes of Detector, Formula, GPS, NeutronDetector and
                    /// NeutronGenerator all end in "get-all/maintenances" under their own segment,
                    /// while Calibration's ends in plain "maintenances".
                    /// </summary>
                    public const string GetMaintenances = "api/mins-unit/detector/get-all/maintenances";
                }

                public class Formula
                {
                    public const string Edit = "api/mins-unit/formula/edit";
                    public const string Create = "api/mins-unit/formula/create";
                    public const string GetMaintenances = "api/mins-unit/formula/get-all/maintenances";
                }

                public class GPS
                {
                    public const string Edit = "api/mins-unit/gps/edit";
                    public const string Create = "api/mins-unit/gps/create";
                    public const string GetMaintenances = "api/mins-unit/gps/get-all/maintenances";
                    /// <summary>
                    /// GPS, NeutronDetector and NeutronGenerator have the same four members mapped
                    /// to the same four segment suffixes; only the component segment differs.
                    /// </summary>
                    public const string Get = "api/mins-unit/gps/get";
                }

                public class NeutronDetector
                {
                    public const string Edit = "api/mins-unit/neutron-detector/edit";
                    public const string Create = "api/mins-unit/neutron-detector/create";
                    public const string GetMaintenances = "api/mins-unit/neutron-detector/get-all/maintenances";
                    public const string Get = "api/mins-unit/neutron-detector/get";
                }

                public class NeutronGenerator
                {
                    public const string Edit = "api/mins-unit/neutron-generator/edit";
                    public const string Create = "api/mins-unit/neutron-generator/create";
                    public const string GetMaintenances = "api/mins-unit/neutron-generator/get-all/maintenances";
                    public const string Get = "api/mins-unit/neutron-generator/get";
                }
            }

            public class CreditClaim
            {
                /// <summary>
                /// Most credit claim routes are flat hyphenated paths such as
                /// "api/credit-claim-edit", while the nested groups use slash-separated paths under
                /// "api/credit-claim/". Submit's path is "credit-claim-create-edit", with no
                /// separate submit segment.
                /// </summary>
                public const string Get = "api/credit-claim";
                public const string GetPaginate = "api/credit-claims";
                public const string GetByProjectPeriod = "api/credit-claims-by-project-period";
                public const string GetById = "api/credit-claim-by-id";
                public const string Edit = "api/credit-claim-edit";
                public const string Submit = "api/credit-claim-create-edit";
                /// <summary>
                /// GetFCRUs and GetFCRU differ only by the final "s" in both name and path;
                /// GetVCRUs has no single-item counterpart here.
                /// </summary>
                public const string GetFCRUs = "api/credit-claim-fcrus";
                public const string GetFCRU = "api/credit-claim-fcru";
                public const string GetVCRUs = "api/credit-claim-vcrus";

                public class Calibration
                {
                    public const string GetHistories = "api/credit-claim/calibration/histories";
                    /// <summary>
                    /// Both calibration routes nest under "api/credit-claim/", but this one ends in
                    /// "calibration-maintenance" rather than a "calibration/" sub-path like
                    /// GetHistories.
                    /// </summary>
                    public const string GetCalibrationsMaintenance = "api/credit-claim/calibration-maintenance";
                }

                public class Communication
                {
                    public const string Create = "api/credit-claim/communication/create";
                    public const string Delete = "api/credit-claim/communication/delete";
                    public const string Edit = "api/credit-claim/communication/edit";
                    public const string Send = "api/credit-claim/communication/send";
                    public const string Get = "api/credit-claim/communication/get";
                    public const string GetByClaim = "api/credit-claim/communication/get-all-by-claim";
                    public const string RemoveAttachement = "api/credit-claim/communication/remove-attachement";
                    public const string ExportAll = "api/credit-claim/communication/export-all";
                }

                public class AuditorReport
                {
                    /// <summary>
                    /// The only route in this group; it uses a "save" segment where other groups
                    /// use edit or create.
                    /// </summary>
                    public const string Save = "api/credit-claim/auditor-report/save";
                }
            }

            public class Measurement
            {
                /// <summary>
                /// Get and Create share "api/measurement". GetList ("api/measurement-list") and
                /// GetListById ("api/measurements") are different paths, and the latter differs
                /// from Get only by a trailing "s".
                /// </summary>
                public const string GetList = "api/measurement-list";
                public const string GetListById = "api/measurements";
                public const string Get = "api/measurement";
                public const string Create = "api/measurement";
                public const string GetFileContent = "api/measurement-file";
                /// <summary>
                /// ExportAsKml and ExportAllAsKml use "measurement-export" and
                /// "measurement-export-all"; neither path contains "kml", so the format does not
                /// show in the route itself.
                /// </summary>
                public const string ExportAsKml = "api/measurement-export";
                public const string ExportAllAsKml = "api/measurement-export-all";
                public const string DownloadAllData = "api/measurement-download-all";
                public const string DownloadAllResultsMaps = "api/measurement-download-all-results-maps";

                public class ManualMeasurement
                {
                    /// <summary>
                    /// Manual measurement routes nest under "api/measurement/manual/", a
                    /// slash-separated tree apart from the hyphenated "api/measurement-..." paths
                    /// of the outer group.
                    /// </summary>
                    public const string GetList = "api/measurement/manual/list";
                    public const string Get = "api/measurement/manual/get";
                    public const string GetFileContent = "api/measurement/manual/file";
                    public const string ExportZone = "api/measurement/manual/export-zone";
                }
            }

            public class Setting
            {
                /// <summary>
                /// The only setting route; its path has no "setting" segment.
                /// </summary>
                public const string DataQualityManagement = "api/data-quality-management";
            }

            public class PIN
            {
                /// <summary>
                /// The public variant inserts "public/" before "project", as
                /// Projects.GetPublicProject does, while GetPIN is "api/pin" itself and Edit adds
                /// "/edit".
                /// </summary>
                public const string GetPIN = "api/pin";
                public const string Edit = "api/pin/edit";
                public const string GetProjectAreaBoundaries = "api/pin/project-area-boundaries";
                public const string GetPINForProject = "api/pin/project";
                public const string GetPINForPublicProject = "api/pin/public/project";
                public const string GetPINsProjectOwner = "api/pin/project-owner";
            }

            public class SmartContract
            {
                /// <summary>
                /// These paths keep PascalCase segments, unlike the lower-case hyphenated paths
                /// elsewhere, and FulfillOrder maps to a segment named "Fulfill"; the strings are
                /// sent exactly as written.
                /// </summary>
                public const string IssueFcru = "api/SmartContract/IssueFcru";
                public const string FulfillOrder = "api/SmartContract/Fulfill";

                public const string CreateHolder = "api/SmartContract/CreateHolder";
            }

            public class ProjectArea
            {
                public const string GetForProject = "api/project-area/get-for-project";
            }

            public class ProjectPeriod
            {
                /// <summary>
                /// Get, Create and Delete all hold "api/project-period". GetByPeriodIds and
                /// GetProjectPeriodByOwnerId are hyphenated extensions of it, and GetProjects uses
                /// the plural "api/project-periods".
                /// </summary>
                public const string Get = "api/project-period";
                public const string GetByPeriodIds = "api/project-period-by-period-id";
                public const string GetProjectPeriodByOwnerId = "api/project-period-by-owner-id";
                public const string Create = "api/project-period";
                public const string Edit = "api/project-period/edit";
                public const string Delete = "api/project-period";
                public const string GetProjects = "api/project-periods";
                public const string GetPublicProjects = "api/public-project-periods";
            }

            public class ProjectPMAccess
            {
                public const string Create = "api/project-pm-access/create";
                public const string GetByProject = "api/project-pm-access/get-by-project";
                public const string RemovePMFromProject = "api/project-pm-access/remove-pm-from-project";
                public const string Get = "api/project-pm-access";
            }

            public class ProjectCounter
            {
                public const string GenerateClaim = "api/project-counter/generate-claim";
            }

            public class PDRP
            {
                /// <summary>
                /// Get, Edit and Delete all hold "api/pdrp". Segment styles vary:
                /// "createChangeHistory" is camelCase and "projectperiod" has no hyphen, unlike
                /// "project-period" in ProjectPeriod.
                /// </summary>
                public const string Get = "api/pdrp";
                public const string GetById = "api/pdrp/id";
                public const string GetLatest = "api/pdrp/latest";
                public const string Edit = "api/pdrp";
                public const string Create = "api/pdrp/create";
                public const string Copy = "api/pdrp/copy";
                public const string CreatePDRPChangeHistory = "api/pdrp/createChangeHistory";
                public const string Delete = "api/pdrp";
                public const string GetForProject = "api/pdrp/project";
                public const string GetForProjectPeriod = "api/pdrp/projectperiod";
                public const string GetForPublicProjectPeriod = "api/pdrp/public/projectperiod";

                public static class CarbonIntensityScore
                {
                    /// <summary>
                    /// Although nested under PDRP, these paths start at
                    /// "api/carbon-intensity-score/", not under "api/pdrp"; class nesting groups
                    /// names only and adds nothing to the path.
                    /// </summary>
                    public const string Get = "api/carbon-intensity-score/get";
                    public const string Edit = "api/carbon-intensity-score/edit";
                    public const string GetPaginate = "api/carbon-intensity-score/get-paginate";
                    public const string Delete = "api/carbon-intensity-score/delete";
                }
            }

            public class PIAF
            {
                /// <summary>
                /// Create and Get share "api/piaf". The three verification routes sit outside the
                /// "api/piaf" tree, and two of them use camelCase segments.
                /// </summary>
                public const string Create = "api/piaf";
                public const string Submit = "api/piaf/submit";
                public const string Reject = "api/piaf/reject";
                public const string Get = "api/piaf";
                public const string GetList = "api/piaf/list";
                public const string GetFileContent = "api/piaf/file";
                public const string VerificationCode = "api/verificationCode";
                public const string ResendVerificationCode = "api/resend-verificationCode";
                public const string EmailVerification = "api/emailVerification";
            }

            public class BuyerOnboarding
            {
                /// <summary>
                /// Create and Update put the verb first ("api/create/buyer"), whereas
                /// Users.GetBuyer uses "api/user/buyer" and Get uses the plural "api/buyers".
                /// </summary>
                public const string Create = "api/create/buyer";
                public const string Update = "api/update/buyer";
                public const string Get = "api/buyers";
                public const string GetBuyer = "api/get/buyer";
                public const string GetInterestFormsBadges = "api/buyer/interest-forms-badges";
            }

            public class BuyerCart
            {
                /// <summary>
                /// Get, Delete and Save all hold "api/buyer-cart"; only Checkout and GetListByBuyer
                /// have paths of their own.
                /// </summary>
                public const string Get = "api/buyer-cart";
                public const string Checkout = "api/buyer-cart/checkout";
                public const string Delete = "api/buyer-cart";
                public const string GetListByBuyer = "api/buyer-carts-by-buyer";
                public const string Save = "api/buyer-cart";
            }

            public class BuyerOrder
            {
                public const string GetListByBuyer = "api/buyer-orders-by-buyer";
                public const string GetListByProjectPeriod = "api/buyer-orders-by-projectPeriod";
                public const string UpdateOrder = "api/buyer-order-update";
                /// <summary>
                /// Keeps an upper-case "Issue-Invoice" inside an otherwise lower-case, hyphenated
                /// path.
                /// </summary>
                public const string IssueInvoice = "api/buyer-Issue-Invoice";
                public const string GetAllOrders = "api/buyer-orders";

            }

            public class KYX
            {
                /// <summary>
                /// All three routes share the "api/admin/kyx/" prefix and differ only in the final
                /// segment: "kyc", "kyb" and "webhook".
                /// </summary>
                public const string CreatePerson = "api/admin/kyx/kyc";
                public const string CreateCompany = "api/admin/kyx/kyb";
                public const string Webhook = "api/admin/kyx/webhook";
            }

            public class ErrorCodes
            {
                public const string OK = "";
                /// <summary>
                /// Most code values equal their member names, so a comparison made with == is
                /// ordinal and case-sensitive. Empty is the exception and holds a full sentence.
                /// </summary>
                public const string Cancelled = "Cancelled";
                public const string InvalidUserCredentials = "InvalidUserCredentials";
                public const string Fail = "Fail";
                public const string UserNotFound = "UserNotFound";
                public const string TokenExpired = "TokenExpired";
                public const string Unauthorized = "Unauthorized";
                public const string Empty = "The save model cannot be empty";

                public class ProjectPMAccess
                {
                    /// <summary>
                    /// PMAccess appears twice: this one is the code "PMAccess", and
                    /// ProjectPMAccessMessages.PMAccess is the success text, so the enclosing class
                    /// must be spelled out to pick the right one.
                    /// </summary>
                    public const string PMAccess = "PMAccess";

                    public class ProjectPMAccessMessages
                    {
                        public const string PMAccess = "Program Manager was succesfully assigned!";
                        public const string PMAccessFail = "Failed to assign Program Managers. Please, try again later.";
                        /// <summary>
                        /// EmailFail and EmailSuccess here hold the same text as those in
                        /// PIAFMessages; each is a separate literal, so editing one leaves the
                        /// other unchanged.
                        /// </summary>
                        public const string EmailFail = "Failed to notify the ZALDETOR program manager via email. Please, contact them manually.";
                        public const string EmailSuccess = "ZALDETOR Program Manager was successfully notified via email!";
                    }
                }

                public class PIAF
                {
                    /// <summary>
                    /// Most codes here have a same-named message in PIAFMessages that holds the
                    /// text to show, e.g. UserCreateAAD pairs with "Cannot create the Project Owner
                    /// user in AAD.". Email and File have no same-named message, and PIAFMessages
                    /// adds Success, Failed, EmailFail and EmailSuccess with no matching code.
                    /// </summary>
                    public const string Email = "Email";
                    public const string File = "File";
                    public const string UserCreateAAD = "UserCreateAAD";
                    public const string UserCreateDb = "UserCreateDb";
                    public const string ProjectDb = "ProjectDb";
                    public const string CopyBoundaries = "CopyBoundaries";
                    public const string PINCreate = "PINCreate";
                    public const string PMCreate = "PMCreate";
                    public const string EditProject = "EditProject";
                    public const string FinishPIN = "FinishPIN";
                    public const string VerificationCode = "VerificationCode";
                    public const string VerificationCodeError = "VerificationCodeError";

                    public class PIAFMessages
                    {
                        public const string UserCreateAAD = "Cannot create the Project Owner user in AAD.";
                        public const string UserCreateDb = "Cannot create the Project Owner user in the database.";
                        public const string ProjectDb = "Cannot create the Project in the database.";
                        public const string CopyBoundaries = "Cannot copy the boundaries file.";
                        public const string PMCreate = "Cannot assign the ZALDETOR program manager to the project application.";
                        public const string PINCreate = "Cannot create the Project Interest Note in the database.";
                        public const string EditProject = "Cannot edit the Project in the database.";
                        public const string Success = "Project was successfully preapproved!";
                        public const string EmailFail = "Failed to notify the ZALDETOR program manager via email. Please, contact them manually.";
                        public const string EmailSuccess = "ZALDETOR Program Manager was successfully notified via email!";
                        public const string FinishPIN = "Cannot finish the Project Application setup.";
                        public const string Failed = "Cannot preapprove Project Interest Application Form.";
                        /// <summary>
                        /// VerificationCode holds a success text and VerificationCodeError the
                        /// failure text, though both share their names with codes in the enclosing
                        /// PIAF class.
                        /// </summary>
                        public const string VerificationCode = "Verification code was successfully send.";
                        public const string VerificationCodeError = "Cannot send verification code.";
                    }
                }

                public class User
                {
                    /// <summary>
                    /// UserCreateAAD and UserCreateDb repeat the PIAF code strings exactly, so a
                    /// code value alone does not show which group raised it.
                    /// </summary>
                    public const string UserCreateAAD = "UserCreateAAD";
                    public const string Email = "Email";
                    public const string BuyerUpdateDb = "BuyerUpdateDb";
                    public const string Kaleido = "Kaleido";
                    public const string UserCreateDb = "UserCreateDb";

                    public class UserMessages
                    {
                        /// <summary>
                        /// As in PIAF, messages mostly share names with codes; the Email code has
                        /// EmailFail and EmailSuccess instead, and the fifth code pairs with its
                        /// own name plus "Fail".
                        /// </summary>
                        public const string UserCreateAAD = "Cannot create the user in AAD.";
                        public const string UserCreateDb = "Cannot create the user in database.";
                        public const string BuyerUpdateDb = "Cannot update the buyer record in database.";
                        public const string EmailFail = "Failed to notify the User via email. Please, contact them manually.";
                        public const string EmailSuccess = "User was successfully notified via email!";
                        public const string KaleidoFail = "Kaleido Owner creation failed!";
                    }
                }
            }
        }

        public static class AdminServiceConstants
        {
            /// <summary>
            /// Titles for people to read, with spaces rather than code-like tokens; member names
            /// and values can differ, as AccountUpdateEmail holds "Account Updated".
            /// </summary>
            public const string BuyerApplicationApprove = "Buyer Application Approve";
            public const string AccountUpdateEmail = "Account Updated";
            public const string BuyerApplicationRejection = "Buyer Application Rejection";
            public const string ApplicationAccountCreated = "Application Account Created";
            public const string ProgramManagerAssigned = "ZALDETOR Program Manager Assigned";
            public const string ProjectInterestApplication = "Project Interest Application";
            public const string ProjectOwnerApplicationRejection = "Project Owner Application Rejection";
        }

        public static class BundleTypes
        {
            /// <summary>
            /// Values are lower-case, and an == comparison against them is ordinal, so a value
            /// spelled "Buffer" would not equal Buffer.
            /// </summary>
            public const string Buffer = "buffer";
            public const string Holder = "holder";
            public const string Period = "period";
        }

        public static class PdrpPdf
        {
            /// <summary>
            /// Plain doubles with no unit stated. SoilEstimatedChangeCo2eMultiplier's literal has
            /// more digits than a double holds, so it is stored as the nearest double, about 15 to
            /// 17 significant digits.
            /// </summary>
            public const double SoilEstimatedChangeCarbonMultiplier1 = 0.405;
            public const double SoilEstimatedChangeCarbonMultiplier2 = 0.0008;
            public const double SoilEstimatedChangeCo2eMultiplier = 3.666666666666666666666666667;
            /// <summary>
            /// Being a double, the divider turns integer division into floating division: an int
            /// 2500 divided by it gives 2.5, not 2.
            /// </summary>
            public const double ProjectBaselineGhgDivider = 1000;
            public const double EstimatedNetMultiplier = 3;
        }

        public static class Tokens
        {
            /// <summary>
            /// These names match the GetFCRUs and GetVCRUs route names in CreditClaim; the values
            /// are upper-case, and == comparison against them is case-sensitive.
            /// </summary>
            public const string FCRU = "FCRU";
            public const string VCRU = "VCRU";
        }
    }

    /// <summary>
    /// Unlike the consts above, these are get-only static properties computed once when the class
    /// is first used, so callers read the current value without being recompiled.
    /// </summary>
    public static class FileMaxSizes
    {
        /// <summary>
        /// Multiplies by 1024 twice in int arithmetic: 40 gives 41,943,040 and 100 gives
        /// 104,857,600. An input of 2048 or more would overflow int, which in the default unchecked
        /// context wraps to a negative value.
        /// </summary>
        private static int ConvertMegabytesToBytes(int megabytes) => megabytes * 1024 * 1024;
        public static int MB40 { get; } = ConvertMegabytesToBytes(40);
        public static int MB80 { get; } = ConvertMegabytesToBytes(80);
        public static int MB100 { get; } = ConvertMegabytesToBytes(100);
        /// <summary>
        /// MB10 is declared last but, like the others, depends only on the static helper, so
        /// declaration order does not change any value.
        /// </summary>
        public static int MB10 { get; } = ConvertMegabytesToBytes(10);
    }
}
