using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ansi.Script.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Replaces any CUBE/ROLLUP with the GROUP BY statement. As it doesn't employ
/// the complex requerements of CUBE/ROLLUP, it transforms to a single grouping
/// element without complex crossing
///
/// For example: GROUP BY ROLLUP(a,b,c) would transform to a single grouping expression ROLLUP(a,b,c)
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
public class SqlGroupByWithStrategyReplacer : SingleReplaceAstDelegate<SqlGroupBy, SqlGroupBy, ToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

    /// <summary>
    /// Only GROUP BY clauses with a CUBE or ROLLUP strategy are rewritten; plain groupings are left
    /// alone.
    /// </summary>
    protected override bool IsApplicable(SqlGroupBy node, ToSnowContext context) =>
        node.Strategy.HasValue;

    protected override SqlGroupBy NewNode(SqlGroupBy node, ToSnowContext ctx)
    {
        var argumentList = GetArgumentList(node);
        // The strategy keyword becomes the function name, uppercased, so ROLLUP(a, b, c) is
        // emitted as a single grouping expression ROLLUP(a, b, c).
        var funcName = node.Strategy!.Value.Keyword.Text.ToUpper();
        SqlFunctionExpr functionExpr = Sql.FunctionExpr(Sql.SingleNameExpr(funcName), Sql.ArgumentList(argumentList));

        // All columns collapse into one grouping element, so any other grouping elements alongside
        // the strategy are not kept separately.
        return Sql.GroupBy(new List<SqlGroupingElement>() { Sql.GroupingExpr(functionExpr) });
    }

    private List<SqlArgumentBase> GetArgumentList(SqlGroupBy node)
    {
        var resultList = new List<SqlArgumentBase>();

        foreach (var gp in node.Columns)
        {
            // Only plain grouping expressions become arguments; other grouping element kinds are
            // silently dropped from the generated call.
            if (gp is SqlGroupingExpr sqlGroupingExpr)
            {
                resultList.Add(Sql.Argument(sqlGroupingExpr.Expr));
            }
        }

        return resultList;
    }
}
