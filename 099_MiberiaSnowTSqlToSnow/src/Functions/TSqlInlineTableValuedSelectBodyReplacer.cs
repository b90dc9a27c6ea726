/*
 * Rewrites the select body of an inline table-valued function, but only for bodies that carry the
 * table-valued-select decoration. It rebuilds the column list first. A column is wrapped in a CAST
 * to the string type when function column data exists but has no entry for its 1-based position,
 * unless the column is `*` or `t.*`. All other clauses are carried over unchanged. The rebuilt
 * body then goes through the UDF apply inliner. Last, a TOP clause is either moved to a QUALIFY
 * row count or, for TOP WITH TIES, rewritten to QUALIFY or marked with an issue.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replace the inline body of a table valued function
/// </summary>
[System.ComponentModel.Composition.Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[System.ComponentModel.Composition.Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlInlineTableValuedSelectBodyReplacer : TSqlScopeReplaceAstDelegate<TSqlSelectBody, TSqlSelectBody, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    protected override bool IsApplicable(TSqlSelectBody node, TSqlToSnowContext context)
    {
        // Applicability rests only on a decoration stored on the item instance, so bodies without
        // it are left untouched.
        return TSqlDecorations.GetIsTableValuedSelect(node, context.ItemInstance);
    }

    protected override bool ReplaceScope(TSqlSelectBody node, TSqlToSnowContext ctx, out TSqlSelectBody result)
    {
        var columns = new List<SqlExpr>();
        // Positions start at 1 to match the keys of ctx.FunctionColumns; for example, the third
        // select item is looked up with index 3.
        var index = 1;

        foreach (var column in node.Columns)
        {
            columns.Add(GetNewColumn(column, ctx, index++));
        }

        // The clauses are copied in their original order; only the column list differs from the
        // input body.
        var selectClausesSequence = Sql.SelectBodySequence(
            node.IntoClause,
            node.FromClause,
            node.WhereClause,
            node.GroupByClause,
            node.HavingClause,
            node.WindowsClause,
            node.OrderByClause,
            node.ForClause,
            node.OptionClause
        );

        result = TSql.SelectBody(
            node.StartOptions,
            (Sequence<SqlExpr, SqlComma>)columns,
            selectClausesSequence);

        // The inliner receives the pre-replacement node when the context holds one, and the
        // current node otherwise.
        var originalNode = ctx.OriginalNode as TSqlSelectBody ?? node;

        // Inlining runs before the TOP handling, so the row-count checks below see the inlined
        // body.
        result = TSqlUdfApplyInliner.Inline(result, originalNode, ctx);

        TSqlTopClause? topClause;
        // The QUALIFY move needs both the Qualify form and an extractable row count; if either
        // check fails, control falls through to the WITH TIES attempt.
        if (TSqlNonConstantTopRowLimit.ChooseForm(node, ctx) == TSqlNonConstantTopRowLimit.Form.Qualify
            && TSqlNonConstantTopRowLimit.TryGetTopRowCount(result, out topClause, out var qualifyRowCount))
        {
            result = TSqlNonConstantTopRowLimit.MoveRowCount(
                result, qualifyRowCount!, TSqlNonConstantTopRowLimit.Form.Qualify, ctx);
        }
        else if (TSqlTopWithTiesQualify.TryTakeOwnRowCount(
            result, ctx,
            out SqlExpr? withTiesRowCount, out TSqlTopClause? withTiesTopClause))
        {
            // TOP WITH TIES: rewrite to QUALIFY when the query shape is supported,
            // otherwise mark the TOP WITH TIES location.
            result = this.RewriteTopWithTies(result, ctx, withTiesRowCount!, withTiesTopClause!);
        }

        // Always reports success, so every applicable body is replaced by result.
        return true;
    }

    // Rewrites TOP WITH TIES into a QUALIFY filter, or marks it when that is not possible.
    private TSqlSelectBody RewriteTopWithTies(
        TSqlSelectBody result, TSqlToSnowContext ctx,
        SqlExpr rowCount, TSqlTopClause topClause)
    {
        // QUALIFY is preferred; only when TryRewrite fails is the TOP clause marked with the "TOP
        // WITH TIES" issue.
        if (TSqlTopWithTiesQualify.TryRewrite(result, rowCount, ctx, out var tiesResult))
        {
            return tiesResult;
        }

        return TSqlTopClauseMarker.Mark(
            result, topClause, "TOP WITH TIES", this.EwiProcessor, ctx);
    }

    private SqlExpr GetNewColumn(SqlExpr node, TSqlToSnowContext ctx, int index)
    {
        var resultNode = node;

        var isAliasExpr = node is SqlExprAlias;

        // An alias is unwrapped so that star detection and the cast operand use the inner
        // expression, while GetCast keeps the alias name.
        var columnExpr = isAliasExpr
            ? ((SqlExprAlias)node).Expr
            : node;

        // Both a bare `*` and a qualified `t.*` expand to several columns, so they are never cast.
        var isAllColumnsNode = columnExpr is TSqlSingleNameExpr singleNameExpr && singleNameExpr.Name.Text.Equals("*") ||
                                columnExpr is SqlQualifiedAsterisk;

        // Only add CAST when the function has column data and none is recorded for this index
        if (ctx.FunctionColumns is not null && !ctx.FunctionColumns.ContainsKey(index) && !isAllColumnsNode)
        {
            var castOperand = Sql.CastOperand(columnExpr);
            resultNode = GetCast(node, castOperand, isAliasExpr);
        }

        return resultNode;
    }

    private SqlExpr GetCast(SqlExpr node, SqlCastOperand castOperand, bool isAliasExpr)
    {
        // The target is the dialect's string type built with a null argument.
        var castTargetType = Sql.CastTargetType(
            SfEmit.Instance.StringType(null)
        );

        // For `x AS c` the cast goes inside the alias, producing `CAST(x AS <string>) AS c`, so
        // the output column name is preserved.
        if (isAliasExpr)
        {
            var castExpr = Sql.CastSpecification(castOperand, castTargetType);
            return Sql.ExprAlias(castExpr, ((SqlExprAlias)node).Alias.Value);
        }
        else
        {
            return Sql.CastSpecification(castOperand, castTargetType);
        }
    }
}
