/*
 * Rewrites a one-argument LEN call whose name is a T-SQL single name into LENGTH(RTRIM(x)), so
 * trailing spaces are not counted, and it runs at high priority.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlLenFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override object SelectionKey => "LEN";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (node.Name is TSqlSingleNameExpr && node.ArgumentList.Arguments.Count == 1)
        {
            // Applies only when the sole argument converts to a regular argument that has an
            // expression.
            return node.ArgumentList.Arguments[0].ToRegularArgument()?.Expr != null;
        }

        return false;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        => TSqlLenFunctionReplacerHelper.ReplaceWithRtrimmedLength(node, ctx);
}
