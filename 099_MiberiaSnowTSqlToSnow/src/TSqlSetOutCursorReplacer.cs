/*
 * Rewrites a SET of an output cursor to a query into a build of a temp table for that cursor, or
 * keeps the original statement when its cursor clauses can't be carried over. It is exported under
 * both the TSql->Snow and Sy->Snow keys, and the out-parameter helper that builds the temp table
 * is injected through the constructor.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSetOutCursorReplacer : TSqlSingleReplaceAstDelegate<TSqlSetCursor, SqlStat, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;
    private readonly ITSqlOutParameterHelper OutParameterHelper;

    [ImportingConstructor]
    public TSqlSetOutCursorReplacer( [Import("TSql->Snow", typeof(ITSqlOutParameterHelper))] ITSqlOutParameterHelper outParameterHelper)
    {
        OutParameterHelper = outParameterHelper;
    }

    protected override bool IsApplicable(TSqlSetCursor node, TSqlToSnowContext context)
    { // Check if node cursor name is output cursor, and assignment is a query
        return context.SymbolResolver.IsOutputCursor(node.CursorName) && node.Expr.HasValue1;
    }

    protected override SqlStat NewNode(TSqlSetCursor node, TSqlToSnowContext ctx)
    {
        // Clause support is judged on the node as it stood before replacement, found through
        // ctx.OriginalNode, so the check sees the source's cursor properties and updatability
        // clause.
        var originalNode = TSqlOriginalNodeUtils.GetOriginal(ctx.OriginalNode, node);

        // Unsupported output cursor clauses: keep the original statement and mark its cursor properties.
        if (TSqlCursorClauseSupport.HasUnsupportedOutputCursorClause(originalNode.CursorProperties, (SqlUpdatabilityClause)originalNode.UpdatabilityClause))
        {
            return TSqlToSSCursorUtils.MarkCursorPropertiesErrors(
                TSql.Stat(originalNode),
                context: ctx,
                properties: originalNode.CursorProperties,
                updatabilityClause: (SqlUpdatabilityClause)originalNode.UpdatabilityClause
            );
        }

        // Whether the temp table keeps a row order the query does not specify depends on the
        // original cursor and on the current procedure name being a SqlSimpleName.
        var preserve = TSqlOutputCursorShape.PreservesUnspecifiedOrder(
            cursor: originalNode,
            procedureNameIsSimple: ctx.CurrentProcedureName is SqlSimpleName
        );

        // node.Expr.Value1 is the query whose presence IsApplicable already required, so it is
        // safe to read here.
        var emittedNode = OutParameterHelper.BuildTempTableForCursor(
            node.CursorName,
            node.Expr.Value1,
            preserveUnspecifiedOrder: preserve
        );

        // Unlike the fallback above, this marks the rewritten node's own properties and passes
        // cursorRowsAreMaterialized, since the rows now sit in the temp table.
        return TSqlToSSCursorUtils.MarkCursorPropertiesErrors(emittedNode, ctx,
            node.CursorProperties, (SqlUpdatabilityClause)node.UpdatabilityClause, cursorRowsAreMaterialized: true);
    }
}
