/*
 * Defines a report row of string columns giving an element reference with its location and
 * migration status, plus the table converter exported for it.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

public class FunctionReferenceItem : IReportField
{
    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Element { get; init;}


    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string ProjectId { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string FileId { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Category { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string MigrationStatus { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string CellId { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Line { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Column { get; init;}

    /// <summary>
    /// Count defaults to "1", so each row stands for a single reference unless a count is given.
    /// </summary>
    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Count { get; init;} = "1";
}

/// <summary>
/// Exported through MEF as the table converter for this row type; all of its behavior comes from
/// SnowTableRecordConverter.
/// </summary>
[Export(typeof(Miberia.Common.Utils.CsvUtils.ITableRecordConverter<FunctionReferenceItem>))]
public class FunctionReferencesReportItemConverter : SnowTableRecordConverter<FunctionReferenceItem>
{
}
