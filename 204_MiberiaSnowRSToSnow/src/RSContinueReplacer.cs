/*
 * Rewrites a CONTINUE that carries a WHEN condition into an IF whose body is a plain CONTINUE with
 * the same label; a CONTINUE without WHEN is returned as it is.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSContinueReplacer :
    SingleReplaceAstDelegate<SqlFlowInterruptionStatement, SqlStat, RSToSnowContext>
{
    protected override bool IsApplicable(SqlFlowInterruptionStatement node, RSToSnowContext context)
    {
        // Other flow interruptions of the same node type do not match.
        return node.Action.Kind.Equals(Miberia.AnsiSql.AST.Keyword.Continue);
    }

    protected override SqlStat NewNode(SqlFlowInterruptionStatement node, RSToSnowContext ctx)
    {
        return node.When switch
        {
            { HasValue: false } => node,
            { } => EmitIfStatement(node),
        };
    }

    private static SqlIfStatement EmitIfStatement(SqlFlowInterruptionStatement node)
    {
        // The condition is cast to SqlExpr and parenthesized, and the terminated CONTINUE built
        // from node.LabelName.Value is the IF's only body statement.
        return Sql.IfStatement(
            Sql.ParenthesizedExpr(Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(
                (SqlExpr)node.Condition)
            ),
            Zenletia.Common.AST.Sequence.Create<ISqlStatement>(Sql.StatementWithTermination(
                Sql.FlowInterruptionStatement(FlowInterruptionAction.Continue,
                    node.LabelName.Value))));
    }
}
