/*
 * Report row for a table: its code unit, source database, schema and name, StoredAs, location and
 * file, in columns 0 to 6. Equality uses ReportItem's loose per-property comparison, and
 * DebuggerDisplay shows all seven values in the debugger.
 */
using System.Diagnostics;

namespace Miberia.Snow.Assessment;

[DebuggerDisplay("CodeUnit = {CodeUnit}, SourceDatabase = {SourceDatabase}, SourceSchema = {SourceSchema}, SourceName = {SourceName}, StoredAs = {StoredAs}, Location = {Location}, FileName = {FileName}")]
public class TableInformationReportItem : ReportItem
{
    [ReportColumn(nameof(CodeUnit), index: 0)]
    public string CodeUnit { get; set; } = string.Empty;

    [ReportColumn(nameof(SourceDatabase), index: 1)]
    public string SourceDatabase { get; set; } = string.Empty;

    [ReportColumn(nameof(SourceSchema), index: 2)]
    public string SourceSchema { get; set; } = string.Empty;

    [ReportColumn(nameof(SourceName), index: 3)]
    public string SourceName { get; set; } = string.Empty;

    [ReportColumn(nameof(StoredAs), index: 4)]
    public string StoredAs { get; set; } = string.Empty;

    [ReportColumn(nameof(Location), index: 5)]
    public string Location { get; set; } = string.Empty;

    [ReportColumn(nameof(FileName), index: 6)]
    public string FileName { get; set; } = string.Empty;

    public TableInformationReportItem()
    {

    }

    /// <summary>
    /// parentFile becomes FileName, and the other arguments go to the same-named columns with no
    /// defaults applied.
    /// </summary>
    public TableInformationReportItem(string codeUnit, string sourceDatabase, string sourceSchema, string sourceName, string storedAs, string location, string parentFile)
    {
        CodeUnit = codeUnit;
        SourceDatabase = sourceDatabase;
        SourceSchema = sourceSchema;
        SourceName = sourceName;
        StoredAs = storedAs;
        Location = location;
        FileName = parentFile;
    }

    /// <summary>
    /// A non-TableInformationReportItem is never equal. Otherwise every public property's text goes
    /// through IsPropertyEqual, so null equals empty and the ignore marker on either side matches
    /// any value.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not TableInformationReportItem item) return false;
        return GetType().GetProperties().All(property => IsPropertyEqual(property.GetValue(this)?.ToString(), property.GetValue(item)?.ToString()));
    }
}
