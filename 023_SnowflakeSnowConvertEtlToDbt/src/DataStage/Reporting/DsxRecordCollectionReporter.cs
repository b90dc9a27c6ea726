using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Reports every record of a record-collection element (Routine, Table
/// Definition, ...) as its own replatform entry, tagging each record with
/// the subtype resolved for it.
/// </summary>
public abstract class DsxRecordCollectionReporter<TElement> : IDsxTopLevelElementReporter
    where TElement : DsxTopLevelElement
{
    protected abstract string CategoryName { get; }

    protected abstract Miberia.Snow.Issues.IssueName Issue { get; }

    protected abstract System.Collections.Generic.IEnumerable<DsxRecord> GetRecords(TElement element);

    protected abstract string ResolveSubtype(DsxRecord record);

    protected abstract string ResolveFullName(DsxRecord record, string projectId);

    public bool CanReport(DsxTopLevelElement element) => element is TElement;

    /// <summary>
    /// The element must satisfy CanReport first, because the cast to TElement throws for any other
    /// type.
    /// </summary>
    public void Report(DsxTopLevelElement element, string projectId, IEtlAssessmentBuilderForFile reportsBuilder)
    {
        foreach (var record in GetRecords((TElement)element))
        {
            // Skipped records produce neither a replatform entry nor an EWI.
            if (!IsReportable(record))
            {
                continue;
            }

            var fullName = ResolveFullName(record, projectId);
            var subtype = ResolveSubtype(record);
            var additionalInfo = GetAdditionalInfo(record);
            // A null result from GetAdditionalInfo becomes an empty string, not an empty JSON
            // object.
            var additionalInfoSerialized = additionalInfo is null ? string.Empty : EtlAdditionalInfoSerializer.Serialize(additionalInfo);

            reportsBuilder.RegisterReplatformEntry(
                categoryName: CategoryName,
                name: fullName,
                subType: subtype,
                status: EtlReplatformStatus.Partial,
                issues: [Issue],
                kind: "N/A",
                additionalInfo: additionalInfoSerialized);

            // Exactly one EWI is raised per reported record, keyed by the same full name as its
            // replatform entry.
            reportsBuilder.RegisterEwiEntry(fullName, Issue, [fullName]);
        }
    }

    /// <summary>
    /// Filters the records of a heterogeneous collection down to the ones
    /// this reporter cares about; defaults to accepting every record.
    /// </summary>
    protected virtual bool IsReportable(DsxRecord record) => true;

    /// <summary>
    /// Additional info, serialized as a JSON object, to attach to the
    /// row for <paramref name="record"/>. Defaults to no additional info.
    /// </summary>
    protected virtual System.Collections.Generic.Dictionary<string, object>? GetAdditionalInfo(DsxRecord record)
        => null;
}
