/*
 * Defines a report row holding a function's usage count with its category and migration status,
 * and exports the table converter for it.
 */
using System.ComponentModel.Composition;
using Miberia.Common.Utils;

namespace Miberia.Snow.Assessment;

public class FunctionUsageItem : IReportField
{
    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Function { get; init;}

    /// <summary>
    /// Count is an int, unlike the string columns, and has no default, so it is 0 unless set.
    /// </summary>
    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public int Count { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string Category { get; init;}

    [ReportColumn(null, includeOnlyIfHasValue: false, "", -1)]
    public string MigrationStatus { get; init;}
}

[Export(typeof(Miberia.Common.Utils.CsvUtils.ITableRecordConverter<FunctionUsageItem>))]
public class FunctionUsageReportItemConverter : SnowTableRecordConverter<FunctionUsageItem>
{
}
