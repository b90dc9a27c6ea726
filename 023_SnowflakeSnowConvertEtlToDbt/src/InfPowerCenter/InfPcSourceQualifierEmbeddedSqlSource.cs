/*
 * Supplies embedded SQL fragments for Source Qualifier instances, exported under the same contract
 * as the stored-procedure source with Order 0 against that source's 2. Fragments are yielded only
 * in parse-and-assess mode and only when the transformation definition resolves. The fragments are
 * the definition's Sql Query, Pre SQL and Post SQL text, followed by their session-scoped
 * counterparts. Only when no Sql Query override exists does it also add synthetic reads of
 * upstream sources and edges for session source-table overrides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter
{
    [Export("InfPcToDbtAndSnowflakeScripting", typeof(IInfPcEmbeddedSqlSource))]
    public class InfPcSourceQualifierEmbeddedSqlSource : IInfPcEmbeddedSqlSource
    {
        public int Order => 0;

        public bool CanRead(InfPcInstanceElement instance)
        {
            // A missing transformation type value compares as null and is rejected.
            return string.Equals(instance.TransformationType.Value?.Value.AsString(), "Source Qualifier", StringComparison.OrdinalIgnoreCase);
        }

        public IEnumerable<EmbeddedSqlFragment> Enumerate(InfPcEmbeddedSqlSourceContext context)
        {
            // The dialect and lineage id are computed before the mode check, so outside
            // parse-and-assess this work is done but nothing is yielded.
            if (context.LookupService.TryGetTransformationDefinition(context.Instance, out var transformation, out _)
                && transformation is not null)
            {
                string albTransformationName = context.Instance.Name.Value.AsString();
                SourceLanguage? dialect = InfPcEmbeddedSqlDialectResolver.ResolveSourceQualifier(
                    context.Instance, context.SourceDialectByInstance, context.LookupService, context.Logger);
                // The mapping-level id groups the definition's own fragments and the upstream
                // reads, while session override edges carry their own session-scoped ids.
                string albLid = InfPcNameUtilities.FormatTransformationId(
                    context.FolderName, context.MappingName, albTransformationName, "Source Qualifier");

                if (context.IsParseAndAssess)
                {
                    foreach (var (label, sqlText) in InfPcEmbeddedSqlFragmentFactory.EnumerateNonEmptyAttributes(
                        transformation.TableAttributes, "Sql Query", "Pre SQL", "Post SQL"))
                    {
                        yield return InfPcEmbeddedSqlFragmentFactory.Create(sqlText, albLid, label, dialect);
                    }

                    // The same three attribute names are looked up on the sessions, so
                    // session-level Sql Query, Pre SQL and Post SQL text is emitted separately
                    // from the definition's.
                    foreach (var sessionFragment in InfPcEmbeddedSqlSessionResolver.EmitSessionScopedFragments(
                        context.Folder,
                        context.FolderName,
                        context.MappingName,
                        albTransformationName,
                        "Source Qualifier",
                        null,
                        dialect,
                        context.MigrationRegistry,
                        context.RepositoryName,
                        "Sql Query",
                        "Pre SQL",
                        "Post SQL"))
                    {
                        yield return sessionFragment;
                    }

                    // Reads are synthesized only in default mode, meaning the definition's "Sql
                    // Query" is empty. Once a query is set, its text is already emitted above as a
                    // fragment.
                    if (!HasSqlQueryOverride(transformation.TableAttributes))
                    {
                        foreach (var upstream in InfPcEmbeddedSqlFragmentFactory.EmitUpstreamSourceReads(
                            context.Instance,
                            albLid,
                            "DefaultModeSourceRead",
                            dialect,
                            context.InstancesByName,
                            context.LookupService,
                            context.ConnectionMappings))
                        {
                            yield return upstream;
                        }

                        // The driving sessions are resolved only on this branch, because session
                        // overrides matter here only when upstream source reads are synthesized.
                        var drivingSessions = InfPcEmbeddedSqlSessionResolver.EnumerateSessionsForMapping(
                            context.Folder, context.MappingName, context.MigrationRegistry, context.RepositoryName);
                        foreach (var edge in InfPcSessionOverrideLineage.EnumerateSourceOverrideEdges(
                            context.Instance,
                            drivingSessions,
                            context.FolderName,
                            albTransformationName,
                            dialect,
                            context.SourceInstancesByName,
                            context.LookupService))
                        {
                            // The edge's own lineage id, label and dialect are kept as they are,
                            // so these fragments are not tied to the mapping-level id.
                            yield return InfPcEmbeddedSqlFragmentFactory.Create(edge.Sql, edge.CallerLineageId, edge.Label, edge.Dialect);
                        }
                    }
                }
            }
        }

        public static bool HasSqlQueryOverride(Sequence<InfPcNameValuePair> attributes)
        {
            // Because the check uses IsNullOrEmpty, a whitespace-only query still counts as an
            // override.
            return !string.IsNullOrEmpty(InformaticaProjectionHelper.GetAttributeValue(attributes, "Sql Query"));
        }
    }
}
