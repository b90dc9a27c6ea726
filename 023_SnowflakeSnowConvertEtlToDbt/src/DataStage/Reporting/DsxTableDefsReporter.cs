using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Reporting;

/// <summary>
/// Reports every record of a Table Definition element as its own replatform
/// entry, named from its repository path and carrying its Category and
/// Identifier properties as additional info when present.
/// </summary>
[Export(typeof(IDsxTopLevelElementReporter))]
public class DsxTableDefsReporter : DsxRecordCollectionReporter<DsxTableDefs>
{
    protected override string CategoryName => "TableDefinition";

    protected override Miberia.Snow.Issues.IssueName Issue => IssueName.TableDefinitionReplatformed;

    protected override IEnumerable<DsxRecord> GetRecords(DsxTableDefs element) => element.Records;

    protected override string ResolveSubtype(DsxRecord record) => "TableDefinition";

    protected override string ResolveFullName(DsxRecord record, string projectId)
        => DsxTopLevelElementNameResolver.ResolveFromRepositoryPath(projectId, record.Property("Identifier"));

    protected override Dictionary<string, object>? GetAdditionalInfo(DsxRecord record)
    {
        var additionalInfo = new Dictionary<string, object>();

        var category = record.Property("Category");
        if (!string.IsNullOrEmpty(category))
        {
            additionalInfo["Category"] = category;
        }

        var identifier = record.Property("Identifier");
        if (!string.IsNullOrEmpty(identifier))
        {
            additionalInfo["Identifier"] = identifier;
        }

        // Null is returned instead of an empty dictionary, so the base class writes an empty
        // string rather than "{}".
        return additionalInfo.Count == 0 ? null : additionalInfo;
    }
}
