/*
 * Holds the file names of PDF documents as compile-time constants, so UI code refers to each
 * document by a member name instead of repeating the string.
 */
namespace Zaldetor.Web.UI.Shared
{
    public static class FileNames
    {
        /// <summary>
        /// Each value is an exact file name, including spaces, punctuation and the .pdf extension.
        /// A file whose name changes needs its constant updated here. Const values are copied into
        /// every referencing assembly at compile time, so those assemblies must be rebuilt.
        /// </summary>
        public const string EthicsCodeOfConduct = "Meadowlark Credits - Ethics- Code of Conduct 2022-F.pdf";
        public const string ConflictsOfInterestDisclosureForm = "Meadowlark Credits Conflict_of_Interest_disclosure_form 2022.pdf";
        public const string OccupationalHealthAndSafetyPolicy = "Meadowlark Credits- Policy Template_06-06-2022_V1.pdf";
        public const string SustainabilityPolicy = "Meadowlark Credits - Sustainability Policy 2022-A.pdf";
        public const string ConflictOfInterestPolicyAndProcedure = "Meadowlark Credits - Conflict of Interest Policy and Procedure 2022-B.pdf";
        public const string ContinualImprovementPolicy = "Meadowlark Credits - Continual Improvement Policy 2022-D.pdf";
        public const string EquityPolicy = "Meadowlark Credits - Equity Policy 2022-E.pdf";
        public const string ProgramRules = "Meadowlark Credits - Soil Carbon Methodology Program Rules June 2022 v1.1.pdf";
        public const string Sop = "ZALDETOR SOP's_10-06-2022_V1.pdf";
        public const string Troxler = "Troxler-3430-3440-Plus-Operation-Manual.pdf";
        public const string ReviewReport = "ZALDETOR SCM Project Review Report Final v.1.pdf";
        public const string DataQuality = "Meadowlark Credits - Data Management.pdf";
        public const string Report = "report.pdf";
    }
}
