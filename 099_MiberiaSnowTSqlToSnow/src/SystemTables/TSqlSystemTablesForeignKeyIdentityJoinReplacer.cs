/*
 * Adds conditions to ON clauses that carry foreign-key identity join restrictions. For each
 * restricted name, it ANDs an equality onto the existing condition that requires that name's
 * CONSTRAINT_TYPE to be 'FOREIGN KEY'.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemTablesForeignKeyIdentityJoinReplacer()
    : TSqlSingleReplaceAstDelegate<SqlOnCondition, SqlOnCondition, TSqlToSnowContext>
{
    protected override bool IsApplicable(SqlOnCondition node, TSqlToSnowContext ctx)
        => TSqlDecorations.GetForeignKeyIdentityJoinRestriction(node, ctx.ItemInstance).Count > 0;

    protected override SqlOnCondition NewNode(SqlOnCondition node, TSqlToSnowContext ctx)
    {
        // A boolean operation other than AND, such as a OR b, is put in parentheses so that the
        // added ANDs do not bind only to its last operand.
        SqlExpr left = node.Condition is SqlBooleanOperation and not SqlAnd
            ? Sql.ParenthesizedExpr([node.Condition])
            : node.Condition;

        var exprs = new List<SqlExpr>([left]);

        foreach (var column in TSqlDecorations.GetForeignKeyIdentityJoinRestriction(node, ctx.ItemInstance))
        {
            var eql = Sql.Eql(Sql.QualifiedNameExpr(
                                    Sql.SingleNameExpr(column),
                                    Sql.SingleNameExpr("CONSTRAINT_TYPE")),
                                Sql.LiteralExpr(Sql.Literal("FOREIGN KEY")));
            exprs.Add(eql);
        }

        // With one restriction T, the result is the original condition AND T.CONSTRAINT_TYPE =
        // 'FOREIGN KEY'.
        return node.Copy(ApplyJoinBuilder.AndChain(exprs), ctx);
    }
}
