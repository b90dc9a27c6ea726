/*
 * Yields a Target instance's embedded SQL fragments as a lazy sequence in a fixed order: table
 * attribute SQL, session Pre/Post SQL, session override edges, then one synthesized write
 * statement. Every step is gated on the parse-and-assess run, so outside it nothing is yielded.
 * Sessions matching the mapping are looked up once and shared by the override edges and the
 * write-name resolution.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter;

[Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcEmbeddedSqlSource))]
public class InfPcTargetEmbeddedSqlSource : IInfPcEmbeddedSqlSource
{
    public int Order => 3;

    /// <summary>
    /// Compares the instance type case-insensitively, so "target" or "Target" qualify; a missing
    /// type value gives null, which never equals "TARGET".
    /// </summary>
    public bool CanRead(InfPcInstanceElement instance)
        => string.Equals(instance.Type.Value?.Value.AsString(), "TARGET", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Extracts embedded SQL from a Target instance: the non-empty <c>Pre SQL</c>,
    /// <c>Post SQL</c>, <c>Update Override</c> and <c>Insert SQL</c> table attributes,
    /// the session-scoped Pre/Post SQL fragments, the session target override edges,
    /// and a <c>TargetWrite</c> fallback statement when a write-target name resolves.
    /// </summary>
    public IEnumerable<EmbeddedSqlFragment> Enumerate(InfPcEmbeddedSqlSourceContext context)
    {
        var componentName = context.Instance.Name.Value.AsString();
        // One dialect is resolved up front and reused by the attribute, session and write
        // fragments; override edges carry their own dialect instead.
        var dialect = InfPcEmbeddedSqlDialectResolver.ResolveTarget(context.Instance, context.TargetDialectByDefinition);
        // Lineage id shared by the attribute fragments and the TargetWrite fallback, built from
        // folder, mapping, component name and the fixed kind "Target Definition".
        var transformationId = InfPcNameUtilities.FormatTransformationId(
            context.FolderName,
            context.MappingName,
            componentName,
            "Target Definition");

        if (context.IsParseAndAssess)
        {
            // Only the four listed table attributes with non-empty text are emitted, each labelled
            // with its attribute name.
            foreach (var (label, sql) in InfPcEmbeddedSqlFragmentFactory.EnumerateNonEmptyAttributes(
                         context.Instance.TableAttributes, "Pre SQL", "Post SQL", "Update Override", "Insert SQL"))
            {
                yield return InfPcEmbeddedSqlFragmentFactory.Create(
                    sql,
                    transformationId,
                    label,
                    dialect);
            }
        }

        // Session-scoped Pre/Post SQL only matters during the parse-and-assess run.
        if (context.IsParseAndAssess)
        {
            // Only the session's Pre SQL and Post SQL attributes are requested for this component.
            foreach (var fragment in InfPcEmbeddedSqlSessionResolver.EmitSessionScopedFragments(
                         context.Folder,
                         context.FolderName,
                         context.MappingName,
                         componentName,
                         "Target Definition",
                         "Target Definition",
                         dialect,
                         context.MigrationRegistry,
                         context.RepositoryName,
                         new[] { "Pre SQL", "Post SQL" }))
                yield return fragment;
        }

        // Inside an iterator, yield break ends the sequence, so outside parse-and-assess no edge
        // or write fragment is produced, and the two blocks above yield nothing either.
        if (!context.IsParseAndAssess)
            yield break;

        // Materialised once because it is read twice: by the override-edge enumeration and by the
        // write-name resolution below.
        var matchingSessions = InfPcEmbeddedSqlSessionResolver.EnumerateSessionsForMapping(
            context.Folder, context.MappingName, context.MigrationRegistry, context.RepositoryName).ToList();

        // Edges are selected by folder and component name; each fragment keeps the edge's own
        // lineage id, label and dialect rather than this target's.
        foreach (var edge in InfPcSessionOverrideLineage.EnumerateTargetOverrideEdges(
                     matchingSessions, context.FolderName, componentName))
        {
            yield return InfPcEmbeddedSqlFragmentFactory.Create(
                edge.Sql,
                edge.CallerLineageId,
                edge.Label,
                edge.Dialect);
        }

        // Synthesize the target-definition write fallback. When no write-target
        // name resolves, no write statement is emitted.
        var targetDefinition = context.LookupService.GetTargetDefinition(context.Instance);
        // A missing target definition leaves the name null; the resolver still receives the
        // instance, matching sessions and connection mappings.
        var targetDefinitionName = targetDefinition?.Name.Value.AsString();

        var writeName = InfPcEmbeddedSqlNameResolver.ResolveTargetWriteName(
            context.Instance,
            targetDefinitionName,
            matchingSessions,
            componentName,
            context.ConnectionMappings);
        if (writeName == null)
            yield break;

        // For example, a write name of SALES.ORDERS gives "INSERT INTO SALES.ORDERS DEFAULT
        // VALUES", labelled TargetWrite and attributed to the target's lineage id.
        yield return InfPcEmbeddedSqlFragmentFactory.Create(
            "INSERT INTO " + writeName + " DEFAULT VALUES",
            transformationId,
            "TargetWrite",
            dialect);
    }
}
