using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using AnsiSqlAst = Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.XML;

/// <summary>
/// Replaces a FOR XML EXPLICIT select body with the single column serialized by the explicit-mode
/// UDF, dropping its ORDER BY clause. A body that cannot be lowered gets the FOR clause EWI.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlExplicitSelectBodyReplacer : TSqlSingleReplaceAstDelegate<AnsiSqlAst.SqlSelectBody,
    AnsiSqlAst.SqlSelectBody, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// Applies only when the original node was marked as a FOR XML EXPLICIT universal table for the
    /// current item instance.
    /// </summary>
    protected override bool IsApplicable(AnsiSqlAst.SqlSelectBody node, TSqlToSnowContext ctx) =>
        TSqlDecorations.GetForXmlExplicitUniversalTable(
            TSqlDecorations.GetDecoratedOriginal(node, ctx, TSqlDecorations.GetForXmlExplicitUniversalTable),
            ctx.ItemInstance);

    protected override AnsiSqlAst.SqlSelectBody NewNode(AnsiSqlAst.SqlSelectBody node, TSqlToSnowContext ctx)
    {
        if (!TSqlForXmlExplicitLowering.TryBuildSerialization(
                node,
                ctx,
                out var serialized,
                out var orderBy))
        {
            // On failure the node is returned unchanged with a warning, so the source query stays
            // visible in the output.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.Ewi_Transact_ForClause, CommentPos.Here, "EXPLICIT");
            return node;
        }

        // The helper UDF is registered only after a successful lowering, so failed conversions do
        // not emit it.
        ctx.UdfManager?.AddUDF("FOR_XML_EXPLICIT_UDF", ctx);
        var columns = new List<AnsiSqlAst.SqlExpr> { serialized };
        if (orderBy is null)
        {
            // With no ORDER BY to drop, only the select list changes and the other clauses stay as
            // they are.
            return node.Copy(columns: columns, trackerTokenSource: ctx);
        }

        // Clause order allows WHERE between FROM and ORDER BY. Preserve it while removing only
        // the ORDER BY.
        var clauses = CommonUtils.RemoveElementsFromSequence<AnsiSqlAst.SqlSelectBodyClause, AnsiSqlAst.SqlOrderBy>(
            node.SelectBodyClauses, null);
        // The order is removed here because the serialization carries the row order itself.
        return node.Copy(columns: columns, selectBodyClauses: clauses, trackerTokenSource: ctx);
    }
}
