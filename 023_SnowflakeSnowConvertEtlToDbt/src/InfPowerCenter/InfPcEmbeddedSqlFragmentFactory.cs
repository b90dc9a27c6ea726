/*
 * Builds EmbeddedSqlFragment values with a fixed file-name scheme, reads non-blank attribute
 * values in the order the caller names them, and emits implicit SELECT * reads for an instance's
 * upstream source tables.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Miberia.Snow.Common;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

public static class InfPcEmbeddedSqlFragmentFactory
{
    public static EmbeddedSqlFragment Create(
        string sql,
        string lineageId,
        string attributeName,
        SourceLanguage? overrideDialect)
    {
        // The lineage id and attribute name are joined, with spaces in the attribute turned into
        // underscores: lineageId "F.M.SQ" with attribute "Sql Query" gives "F.M.SQ.Sql_Query.sql".
        // Fragments sharing a lineage id and attribute therefore share a file name.
        var fileName = lineageId + "." + attributeName.Replace(' ', '_') + ".sql";

        return new EmbeddedSqlFragment(
            sql,
            lineageId,
            fileName,
            null,
            overrideDialect);
    }

    public static IEnumerable<(string AttributeName, string Value)> EnumerateNonEmptyAttributes(
        Sequence<InfPcNameValuePair> attributes,
        params string[] attributeNames)
    {
        // Values are trimmed before the emptiness check, so whitespace-only attributes are skipped
        // and yielded values carry no surrounding whitespace; results follow the order of
        // attributeNames.
        foreach (var attributeName in attributeNames)
        {
            var value = InformaticaProjectionHelper.GetAttributeValue(attributes, attributeName)?.Trim();
            if (string.IsNullOrEmpty(value)) continue;
            yield return (attributeName, value);
        }
    }

    /// <summary>
    /// Emits an implicit <c>SELECT * FROM &lt;source table&gt;</c> read for the source
    /// definition behind each predecessor instance of <paramref name="instance"/>,
    /// using <paramref name="overrideDialect"/>.
    /// </summary>
    public static IEnumerable<EmbeddedSqlFragment> EmitUpstreamSourceReads(
        InfPcInstanceElement instance,
        string lineageId,
        string attributeName,
        SourceLanguage? overrideDialect,
        IReadOnlyDictionary<string, InfPcInstanceElement> instancesByName,
        IPowrmartLookupService lookupService,
        IReadOnlyDictionary<string, (string DatabaseName, string SchemaName)>? connectionMappings = null)
    {
        var predecessorNames = lookupService.GetPredecessorInstances(instance);

        foreach (var predecessorName in predecessorNames)
        {
            // Predecessors that are not instances of this mapping, have no source definition, or
            // give no table name are skipped silently. Every read emitted here shares lineageId
            // and attributeName, and so one file name.
            if (!instancesByName.TryGetValue(predecessorName, out var predecessor))
                continue;

            var sourceDefinition = lookupService.GetSourceDefinition(predecessor);
            if (sourceDefinition is null) continue;

            var tableFullName = InfPcEmbeddedSqlNameResolver.ComposeSourceFullName(sourceDefinition, connectionMappings);
            if (string.IsNullOrEmpty(tableFullName)) continue;

            var sql = "SELECT * FROM " + tableFullName;
            yield return Create(sql, lineageId, attributeName, overrideDialect);
        }
    }
}
