using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Common.Utils;
using Miberia.Common.Utils.CsvUtils;
using System.Reflection;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Assessment;

/// <summary>
/// One CSV row per conversion issue. The last ReportColumn argument runs 0 to 16 in declaration
/// order, so a new column needs the next free number.
/// </summary>
public class ReportIssueItem : ReportItem
{
    /// <summary>
    /// Migration session Identifier
    /// </summary>
    [ReportColumn(null, false, "", 0)]
    public string SessionID { get; set; } = string.Empty;

    /// <summary>
    /// EWI Severity
    /// </summary>
    [ReportColumn(null, false, "", 1)]
    public string Severity { get; set; } = string.Empty;
    /// <summary>
    /// EWI Code
    /// </summary>
    [ReportColumn(null, false, "", 2)]
    public string Code { get; set; } = string.Empty;

    /// <summary>
    /// EWI Name
    /// </summary>
    [ReportColumn(null, false, "", 3)]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// EWI Description
    /// </summary>
    [ReportColumn(null, false, "", 4)]
    public string Description { get; set; } = string.Empty;

    /// <summary>
    /// EWI Parent File
    /// </summary>
    [ReportColumn(null, false, "", 5)]
    public string ParentFile { get; set; } = string.Empty;

    /// <summary>
    /// EWI Line
    /// </summary>
    [ReportColumn(null, false, "", 6)]
    public string Line { get; set; } = string.Empty;

    /// <summary>
    /// EWI Column
    /// </summary>
    [ReportColumn(null, false, "", 7)]
    public string Column { get; set; } = string.Empty;

    /// <summary>
    /// EWI Code Unit Database name
    /// </summary>
    [ReportColumn("Code Unit Database", false, "", 8)]
    public string CodeUnitDatabase { get; set; } = string.Empty;

    /// <summary>
    /// EWI Code Unit Schema Name
    /// </summary>
    [ReportColumn("Code Unit Schema", false, "", 9)]
    public string CodeUnitSchema { get; set; } = string.Empty;

    /// <summary>
    /// EWI Code Unit Package name
    /// </summary>
    [ReportColumn("Code Unit Package", false, "", 10)]
    public string CodeUnitPackage { get; set; } = string.Empty;

    /// <summary>
    /// EWI Code Unit Name
    /// </summary>
    [ReportColumn("Code Unit Name", false, "", 11)]
    public string CodeUnitName { get; set; } = string.Empty;

    /// <summary>
    /// EWI Code Unit Id
    /// </summary>
    [ReportColumn("Code Unit Id", false, "", 12)]
    public string CodeUnitId { get; set; } = string.Empty;

    /// <summary>
    /// EWI Code Unit Type
    /// </summary>
    [ReportColumn("Code Unit", false, "", 13)]
    public string CodeUnit { get; set; } = string.Empty;

    /// <summary>
    /// EWI Code Unit Size
    /// </summary>
    [ReportColumn("Code Unit Size", false, "", 14)]
    public string CodeUnitSize { get; set; } = string.Empty;

    /// <summary>
    /// Source Language for the EWI
    /// </summary>
    [ReportColumn(null, false, "", 15)]
    public string SourceLanguage { get; set; } = string.Empty;

    /// <summary>
    /// MigrationID, useful for multi-language migrations
    /// </summary>       
    [ReportColumn(null, false, "", 16)]
    public virtual string MigrationID { get; set; } = string.Empty;

    /// <summary>
    /// Every value is kept as text, including line, column and size. All parameters are strings, so
    /// swapping two arguments still compiles. A caller that has no migration id gets an empty
    /// string.
    /// </summary>
    public ReportIssueItem(string sessionId, string severity, string code, string name, string description, string parentFile, string line, string column, string codeUnitDatabase, string codeUnitSchema, string codeUnitPackage,
                                string codeUnitName, string codeUnitId, string codeUnit, string codeUnitSize, string sourceLanguage, string migrationId = "")
    {
        this.SessionID = sessionId;
        this.Severity = severity;
        this.Code = code;
        this.Name = name;
        this.Description = description;
        this.ParentFile = parentFile;
        this.Line = line;
        this.Column = column;
        this.CodeUnitDatabase = codeUnitDatabase;
        this.CodeUnitSchema = codeUnitSchema;
        this.CodeUnitPackage = codeUnitPackage;
        this.CodeUnitName = codeUnitName;
        this.CodeUnitId = codeUnitId;
        this.CodeUnit = codeUnit;
        this.CodeUnitSize = codeUnitSize;
        this.SourceLanguage = sourceLanguage;
        this.MigrationID = migrationId;
    }

    /// <summary>
    /// Leaves every property at its empty-string default.
    /// </summary>
    public ReportIssueItem() { }

    /// <summary>
    /// Maps EwiInfo fields to the constructor parameters one by one and in order. CodeUnitType
    /// feeds the CodeUnit column.
    /// </summary>
    public static explicit operator ReportIssueItem(EwiInfo ewi)
    {
        return new ReportIssueItem(ewi.SessionId, ewi.Severity, ewi.Code, ewi.Name, ewi.Description, ewi.ParentFile, ewi.Line, ewi.Column, ewi.CodeUnitDatabase, ewi.CodeUnitSchema, ewi.CodeUnitPackage,
                ewi.CodeUnitName, ewi.CodeUnitId, ewi.CodeUnitType, ewi.CodeUnitSize, ewi.SourceLanguage, ewi.MigrationId);
    }

    /// <summary>
    /// A null or non-ReportIssueItem argument is never equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not ReportIssueItem item)
        {
            return false;
        }
        // Compares every public property of the runtime type by its ToString text, so a property
        // added later joins the comparison automatically. A null value is passed on as null rather
        // than as text.
        return GetType().GetProperties().All(property => IsPropertyEqual(property.GetValue(this)?.ToString(), property.GetValue(item)?.ToString()));
    }


}

/// <summary>
/// Mapper of the Report Item records with the CSV headers
/// </summary>
[Export(typeof(ITableRecordConverter<ReportIssueItem>))]
public class ReportIssueItemConverter : SnowTableRecordConverter<ReportIssueItem>
{
    public ReportIssueItemConverter() : base() { }
}
