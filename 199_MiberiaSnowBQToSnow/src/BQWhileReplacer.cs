/*
 * Rewrites WHILE loops for the BQ->Snow conversion so that their condition is parenthesized. A
 * condition decorated as using a session variable is first wrapped in a scalar SELECT subquery.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQWhileReplacer : SingleReplaceAstDelegate<SqlWhile, SqlStat, ToSnowContext>
{
    /// <summary>
    /// A condition that is already parenthesized is skipped. This includes the output of NewNode,
    /// so a rewritten loop is not rewritten again.
    /// </summary>
    protected override bool IsApplicable(SqlWhile node, ToSnowContext context)
    {
        if (node.Condition is SqlParenthesizedExpr)
        {
            return false;
        }

        return true;
    }

    protected override SqlStat NewNode(SqlWhile node, ToSnowContext ctx)
    {
        // When the decoration is set, a condition c becomes (SELECT c) with no FROM clause.
        // Otherwise c is kept as it is.
        var condition = BQDecorations.GetDecorationUsesSessionVariable(node.Condition, ctx.ItemInstance) ?
                            Sql.SubQuery(
                                Sql.Select(
                                    Sql.SelectBody(
                                        null,
                                        Sequence.Create<SqlExpr, SqlComma>(new[] { node.Condition }),
                                        null))) :
                            node.Condition;

        // A new WHILE node is built around the same body, with the condition in parentheses, for
        // example WHILE ((SELECT c)).
        return Sql.While(
                    Sql.ParenthesizedExpr(
                            Sequence.Create<SqlExpr, SqlComma>(new[] { condition })),
                    node.Body);
    }
}
