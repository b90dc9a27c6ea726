/*
 * Replaces an EXISTS predicate that probes a catalog by object kind with an EXISTS built for the
 * matching catalog. TryBuild serves both IsApplicable and NewNode. It reads the function
 * expression and type code from the probe, takes a permanent object name and schema from the
 * function, finds the catalog by type code and asks the synthesizer for the new predicate. Any
 * failed step returns false. It runs at high priority, and on success the original node is marked
 * migrated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using DecorationsClass = Miberia.Snow.Common.Decorations;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlObjectKindCatalogProbeExistsReplacer
    : TSqlSingleReplaceAstDelegate<SqlExistsPredicate, SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// The original node is preferred so the check sees the source form; the visited node is used
    /// when the original is not an EXISTS.
    /// </summary>
    protected override bool IsApplicable(SqlExistsPredicate node, TSqlToSnowContext ctx)
        => TryBuild(ctx.OriginalNode as SqlExistsPredicate ?? node, ctx, out _);

    protected override void BeforeChildren(SqlExistsPredicate node, TSqlToSnowContext ctx)
    {
        base.BeforeChildren(node, ctx);

        TSqlSkippedSubtreeScopes.PassOver(node, ctx);
        ctx.Visitor.SkipChildren(false);
    }

    protected override SqlExpr NewNode(SqlExistsPredicate node, TSqlToSnowContext ctx)
    {
        // A failed or null build leaves the predicate unchanged and records no transformation.
        if (!TryBuild(ctx.OriginalNode as SqlExistsPredicate ?? node, ctx, out var exists)
            || exists is null)
        {
            return node;
        }

        ctx.OriginalNode.MarkTransformation(ctx,
            AssessmentStatus.Migrated, true, true, null);
        return exists;
    }

    static bool TryBuild(SqlExistsPredicate node, TSqlToSnowContext ctx, out SqlExpr? exists)
    {
        exists = null;

        if (!TSqlObjectIdExistencePredicate.TryReadObjectKindCatalogProbe(
                node,
                ctx.SymbolResolver.TempDatabase,
                out var functionExpr,
                out var typeCode)
            || !TSqlObjectIdStatementHelper.TryGetPermanentCatalogLookup(
                functionExpr,
                out var objectNameText,
                out var schemaLiteral)
            || !TSqlObjectIdCatalogs.TryGetByTypeCode(typeCode, out var catalog)
            || catalog is null)
        {
            return false;
        }

        // The synthesizer may still return null, which TryBuild reports as false.
        exists = TSqlObjectIdExistenceSynthesizer.BuildExists(catalog, objectNameText!, schemaLiteral);
        return exists is not null;
    }
}
