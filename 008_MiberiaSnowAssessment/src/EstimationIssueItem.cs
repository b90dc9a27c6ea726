/*
 * Carries one EWI occurrence as a report row, adding manual-effort and mass-fix columns to the
 * inherited issue fields. An explicit cast builds one from an EwiInfo.
 */
using Miberia.Common.Utils;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Estimated Issue Item
/// </summary>
public class EstimationIssueItem : ReportIssueItem
{
	/// <summary>
	/// Manual Effort required for EWI in minutes
	/// </summary>
	[ReportColumn("Manual Effort", includeOnlyIfHasValue: false, "", 15)]
	public string ManualEffort { get; set; } = string.Empty;

	/// <summary>
	/// Indicates whether a mass manual fix is possible for the EWI
	/// </summary>
	[ReportColumn("Mass Manual Fix Possible", includeOnlyIfHasValue: false, "", 16)]
	public string MassManualFix { get; set; } = string.Empty;

	/// <inheritdoc/>
	[ReportColumn(null, includeOnlyIfHasValue: true, "", -1)]
	override public string MigrationID { get; set; } = string.Empty;


    /// <summary>
    /// Passes an empty string as the base constructor's final argument, then sets SourceLanguage
    /// again once the base constructor has run.
    /// </summary>
    public EstimationIssueItem(string sessionId, string severity, string code, string name, string description,
        string parentFile, string line, string column, string codeUnitDatabase, string codeUnitSchema,
        string codeUnitPackage, string codeUnitName, string codeUnitId, string codeUnit, string codeUnitSize,
        string manualEffort, string massManualFix, string sourceLanguage)
        : base(sessionId, severity, code, name, description, parentFile, line, column, codeUnitDatabase, codeUnitSchema,
            codeUnitPackage, codeUnitName, codeUnitId, codeUnit, codeUnitSize, sourceLanguage,
            string.Empty)
    {
        ManualEffort = manualEffort;
        MassManualFix = massManualFix;
        SourceLanguage = sourceLanguage;
    }

    /// <summary>
    /// The parameterless form leaves the added columns empty.
    /// </summary>
    public EstimationIssueItem()
    {
    }

    /// <summary>
    /// Maps EwiInfo.CodeUnitType into the codeUnit parameter; the other values keep their
    /// positional order.
    /// </summary>
    public static explicit operator EstimationIssueItem(EwiInfo ewi)
    => new EstimationIssueItem(
        ewi.SessionId, ewi.Severity, ewi.Code, ewi.Name, ewi.Description,
        ewi.ParentFile, ewi.Line, ewi.Column, ewi.CodeUnitDatabase,
        ewi.CodeUnitSchema, ewi.CodeUnitPackage, ewi.CodeUnitName,
        ewi.CodeUnitId, ewi.CodeUnitType, ewi.CodeUnitSize,
        ewi.ManualEffort, ewi.MassManualFix, ewi.SourceLanguage);
}
