/*
 * Carries two independent flags, Cancel and Save, as one immutable value.
 */
namespace Zaldetor.Web.UI.Shared.Model;

/// <summary>
/// Both flags default to false, and records with equal flags compare equal.
/// </summary>
public record SaveCancelButtons(bool Cancel = false, bool Save = false);
