/*
 * Report row that maps a code unit's source database, schema and name to the SnowflakeDatabase,
 * SnowflakeSchema and SnowflakeName columns, in columns 0 to 6. Equality uses ReportItem's loose
 * comparison, with its constant hash.
 */
namespace Miberia.Snow.Assessment;

public class RenamingReportItem : ReportItem
{
    [ReportColumn(nameof(CodeUnit), index: 0)]
    public string CodeUnit { get; set; } = string.Empty;

    [ReportColumn(nameof(SourceDatabase), index: 1)]
    public string SourceDatabase { get; set; } = string.Empty;

    [ReportColumn(nameof(SourceSchema), index: 2)]
    public string SourceSchema { get; set; } = string.Empty;

    [ReportColumn(nameof(SourceName), index: 3)]
    public string SourceName { get; set; } = string.Empty;

    [ReportColumn(nameof(SnowflakeDatabase), index: 4)]
    public string SnowflakeDatabase { get; set; } = string.Empty;

    [ReportColumn(nameof(SnowflakeSchema), index: 5)]
    public string SnowflakeSchema { get; set; } = string.Empty;

    [ReportColumn(nameof(SnowflakeName), index: 6)]
    public string SnowflakeName { get; set; } = string.Empty;

    public RenamingReportItem()
    {

    }

    /// <summary>
    /// Assigns arguments as given and defaults nothing, so a null argument stays null; Equals
    /// treats that null like an empty string.
    /// </summary>
    public RenamingReportItem(string codeUnit, string sourceDatabase, string sourceSchema, string sourceName, string snowflakeDatabase, string snowflakeSchema, string snowflakeName)
    {
        CodeUnit = codeUnit;
        SourceDatabase = sourceDatabase;
        SourceSchema = sourceSchema;
        SourceName = sourceName;
        SnowflakeDatabase = snowflakeDatabase;
        SnowflakeSchema = snowflakeSchema;
        SnowflakeName = snowflakeName;
    }

    /// <summary>
    /// Compares the text of every public property with ReportItem.IsPropertyEqual, so null equals
    /// empty and "&lt;SC_IGNORE&gt;" in either item matches any value.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not RenamingReportItem item) return false;
        return GetType().GetProperties().All(property => IsPropertyEqual(property.GetValue(this)?.ToString(), property.GetValue(item)?.ToString()));
    }
}
