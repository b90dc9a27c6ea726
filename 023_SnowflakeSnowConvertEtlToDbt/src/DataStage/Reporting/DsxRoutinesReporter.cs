using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Reports every CRoutine record of a Routines element as its own replatform
/// entry; records of any other OLE type are filtered out. Each routine entry
/// also carries the Category property of its source record, stored as the
/// 'Category' key of its additional info (omitted when the property is absent).
/// </summary>
[Export(typeof(IDsxTopLevelElementReporter))]
public class DsxRoutinesReporter : DsxRecordCollectionReporter<DsxRoutines>
{
    private const string RoutineOleType = "CRoutine";

    protected override string CategoryName => "Routine";

    protected override Miberia.Snow.Issues.IssueName Issue => IssueName.RoutineReplatformed;

    protected override IEnumerable<DsxRecord> GetRecords(DsxRoutines element) => element.Records;

    /// <summary>
    /// Only records whose OLEType is exactly CRoutine are reported; the comparison is ordinal and
    /// case-sensitive.
    /// </summary>
    protected override bool IsReportable(DsxRecord record)
        => record.Property("OLEType") == RoutineOleType;

    protected override string ResolveSubtype(DsxRecord record) => DsxRoutineSubtypeResolver.Resolve(record);

    protected override string ResolveFullName(DsxRecord record, string projectId)
        => DsxTopLevelElementNameResolver.Resolve(projectId, record.Property("Identifier"));

    protected override Dictionary<string, object>? GetAdditionalInfo(DsxRecord record)
    {
        var category = record.Property("Category");
        // An empty Category is treated like a missing one, so no additional info is attached.
        if (string.IsNullOrEmpty(category))
        {
            return null;
        }

        return new Dictionary<string, object>
        {
            ["Category"] = category,
        };
    }
}
