/*
 * Decides whether a PowerCenter instance is a Lookup Procedure and yields the embedded SQL
 * fragments that describe what it reads, for lineage. Enumerate resolves the transformation
 * definition through the context's lookup service. It then yields, in order: session-override
 * edges, the definition's non-empty "Lookup Sql Override" attributes, and otherwise a default read
 * of the lookup table. That default read is either delegated to the upstream Source Qualifier
 * instance or built as a plain SELECT. Every fragment is yielded only when the context is in
 * parse-and-assess mode; in any other mode the enumeration ends empty.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

/// <summary>
/// Emits embedded SQL fragments for Lookup Procedure transformations.
/// </summary>
[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcEmbeddedSqlSource))]
public class InfPcLookupEmbeddedSqlSource : IInfPcEmbeddedSqlSource
{
    /// <summary>
    /// Gets the order in which this source should be executed.
    /// </summary>
    public int Order => 1;

    /// <summary>
    /// Determines whether this source can read the given instance.
    /// </summary>
    /// <param name="instance">The instance.</param>
    /// <returns>
    ///   <c>true</c> if this instance is lookup procedure; otherwise <c>false</c>.
    /// </returns>
    public bool CanRead(InfPcInstanceElement instance)
    {
        // The match ignores case, and a missing transformation-type value becomes null, which
        // never equals the literal, so such instances are rejected.
        var transformationType = instance.TransformationType;
        return string.Equals(
            transformationType.Value?.Value.AsString(),
            "Lookup Procedure",
            StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Enumerates the specified context.
    /// </summary>
    /// <param name="context">The context.</param>
    public IEnumerable<Lineage.EmbeddedSqlFragment> Enumerate(InfPcEmbeddedSqlSourceContext context)
    {
        InfPcTransformation? definition;
        string resolvedFileName;

        // Without a resolvable definition the enumeration ends with no fragments.
        if (!context.LookupService.TryGetTransformationDefinition(context.Instance, out definition, out resolvedFileName))
        {
            yield break;
        }

        // A successful lookup can still hand back a null definition, which is treated the same as
        // a failed lookup.
        if (definition == null)
        {
            yield break;
        }

        var transformationName = context.Instance.Name.Value.AsString();
        // This id is shared by the attribute-override and default-mode fragments; session-override
        // edges carry their own caller id.
        string callerLineageId = InfPcNameUtilities.FormatTransformationId(
            context.FolderName,
            context.MappingName,
            transformationName,
            "Lookup Procedure");

        // Session lookups run only in this mode.
        if (context.IsParseAndAssess)
        {
            var recordedSessions = InfPcEmbeddedSqlSessionResolver.EnumerateSessionsForMapping(
                context.Folder,
                context.MappingName,
                context.MigrationRegistry,
                context.RepositoryName);

            // Session-override fragments first — they should outrank the default-mode read
            // when the literal table-name text reappears inside the override SQL.
            foreach (var edge in InfPcSessionOverrideLineage.EnumerateLookupOverrideEdges(
                         recordedSessions, context.FolderName, transformationName))
            {
                yield return InfPcEmbeddedSqlFragmentFactory.Create(
                    edge.Sql,
                    edge.CallerLineageId,
                    edge.Label,
                    edge.Dialect);
            }
        }

        var customOverride = InfPcEmbeddedSqlFragmentFactory.EnumerateNonEmptyAttributes(
            definition.TableAttributes,
            "Lookup Sql Override");

        // The flag is set even outside parse-and-assess mode, where the loop yields nothing but
        // still suppresses the default read below.
        bool isCustomOverride = false;
        foreach (var attribute in customOverride)
        {
            (string attributeName, string sqlOverride) = attribute;
            isCustomOverride = true;

            if (!context.IsParseAndAssess)
            {
                continue;
            }

            yield return InfPcEmbeddedSqlFragmentFactory.Create(
                sqlOverride,
                callerLineageId,
                attributeName, null);
        }

        // Any non-empty override replaces the table read, so no default-mode fragment is added
        // alongside it.
        if (isCustomOverride)
        {
            yield break;
        }

        if (!context.IsParseAndAssess)
        {
            yield break;
        }

        // Missing attributes become trimmed empty strings, so the comparisons below never see
        // null.
        string rawSourceType = InformaticaProjectionHelper.GetAttributeValue(
            definition.TableAttributes, "Source Type")?.Trim() ?? string.Empty;
        string lookupTableName = InformaticaProjectionHelper.GetAttributeValue(
            definition.TableAttributes, "Lookup table name")?.Trim() ?? string.Empty;

        // With no table name there is nothing to read.
        if (string.IsNullOrEmpty(lookupTableName))
        {
            yield break;
        }

        if (string.Equals(rawSourceType, "Source Qualifier", StringComparison.OrdinalIgnoreCase))
        {
            // In Source Qualifier mode the table name is looked up as an instance of the same
            // mapping; an unknown name yields nothing.
            if (!context.InstancesByName.TryGetValue(lookupTableName, out var upstreamInstance))
            {
                yield break;
            }

            foreach (var fragment in InfPcEmbeddedSqlFragmentFactory.EmitUpstreamSourceReads(
                         upstreamInstance, callerLineageId, "SourceQualifierLookupRead", null,
                         instancesByName: context.InstancesByName,
                         lookupService: context.LookupService,
                         connectionMappings: context.ConnectionMappings))
            {
                yield return fragment;
            }

            yield break;
        }

        // For example, a Source Type of "Flat File" stops here, while an empty value or "database"
        // falls through to the default read.
        if (!string.IsNullOrEmpty(rawSourceType) &&
            !string.Equals(rawSourceType, "Database", StringComparison.OrdinalIgnoreCase))
        {
            yield break;
        }

        // For a table name of CUSTOMERS this yields "SELECT * FROM CUSTOMERS" labelled
        // DefaultModeLookupRead.
        yield return InfPcEmbeddedSqlFragmentFactory.Create(
            $"SELECT * FROM {lookupTableName}",
            callerLineageId,
            "DefaultModeLookupRead", null);
    }
}
