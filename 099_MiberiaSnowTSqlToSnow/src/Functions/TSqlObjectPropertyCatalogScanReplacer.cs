/*
 * Turns a sys.objects catalog probe into a select without FROM or WHERE whose columns are metadata
 * queries, using the object name decorated on the source body. IsApplicable and NewNode both run
 * TryBuildColumns, so the rewrite happens only when every column can be built.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Rewrites a recognized <c>sys.objects</c> catalog probe so that each
/// <c>OBJECTPROPERTY</c> column becomes its metadata query for the object
/// name recorded on the source node, dropping the <c>FROM</c> and
/// <c>WHERE</c> clauses.
/// </summary>
[Export(
    "TSql->Snow",
    typeof(IExtensibleAstDelegate))]
[Export(
    "Sy->Snow",
    typeof(IExtensibleAstDelegate))]
public class TSqlObjectPropertyCatalogScanReplacer
    : TSqlSingleReplaceAstDelegate<
        SqlSelectBody,
        SqlSelectBody,
        TSqlToSnowContext>
{
    public override PriorityLevel SCPriority =>
        PriorityLevel.Specific;

    protected override bool IsApplicable(
        SqlSelectBody node,
        TSqlToSnowContext context) =>
        TryBuildColumns(node, context, out _);

    protected override SqlSelectBody NewNode(
        SqlSelectBody node,
        TSqlToSnowContext ctx)
    {
        if (!TryBuildColumns(node, ctx, out var columns))
        {
            return node;
        }

        // The copy keeps the rebuilt columns and passes an empty clause sequence, which drops FROM
        // and WHERE.
        return node.Copy(
            null,
            columns,
            Sequence.Create<SqlSelectBodyClause>(),
            ctx);
    }

    private static bool TryBuildColumns(
        SqlSelectBody node,
        TSqlToSnowContext ctx,
        out List<SqlExpr> columns)
    {
        columns = new List<SqlExpr>();
        // Columns and the decoration are read from the source body when the context carries one,
        // and from the current node otherwise.
        var original = ctx.OriginalNode as SqlSelectBody ?? node;
        var objectName = TSqlDecorations.GetObjectPropertyCatalogScanName(
            original,
            ctx.ItemInstance);
        // An empty or missing recorded name makes the body not applicable.
        if (string.IsNullOrEmpty(objectName))
        {
            return false;
        }

        foreach (var source in original.Columns)
        {
            if (!TSqlObjectPropertyCatalogScan.TryReadProperty(
                source,
                out var property))
            {
                return false;
            }

            // No schema is passed, so the query uses the bare object name; a null result for any
            // column aborts the whole rewrite.
            var metadata = TSqlObjectPropertyMetadataSql.Build(
                property,
                null,
                objectName);
            if (metadata == null)
            {
                return false;
            }

            // An alias is kept by copying it around the new expression, so OBJECTPROPERTY(...) AS
            // IsTbl stays named IsTbl.
            if (source is SqlExprAliasBase aliased)
            {
                columns.Add(aliased.Copy(metadata, ctx));
            }
            else
            {
                columns.Add(metadata);
            }
        }

        // A body without columns yields false.
        return columns.Count > 0;
    }
}
