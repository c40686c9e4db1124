/*
 * Defines five response severity levels, each carrying a lowercase Description string that can be
 * read by reflection in place of the member name.
 */
using System.ComponentModel;

namespace Zaldetor.Web.UI.Shared.Responses
{
    public enum Severity
    {
        [Description("normal")]
        Normal,
        [Description("info")]
        Info,
        [Description("success")]
        Success,
        [Description("warning")]
        Warning,
        [Description("error")]
        Error
    }
}
