/*
 * Rewrites ST_GEOGPOINT calls only when both arguments are numeric literals, each optionally
 * signed. Inside an insert statement, the call is folded into a single 'POINT(lng lat)' string
 * literal and flagged. Elsewhere it is renamed to ST_POINT with its arguments unchanged.
 * GetSignedNumericLiteral serves both the applicability test and the literal text.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQGeogPointFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    protected override object SelectionKey => "ST_GEOGPOINT";

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext context)
    {
        // A null result from GetSignedNumericLiteral marks a column or expression argument, so
        // such calls are never rewritten. The insert branch needs literal text to build its
        // string.
        return node.ArgumentList.Arguments.Count == 2 && node.ArgumentList.Arguments.All(argument =>
            argument is SqlArgument sqlArgument && GetSignedNumericLiteral(sqlArgument.Expr) is not null);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        SqlExpr expr;

        if (ctx.GetParents().HasOfType<SqlInsertStatement>(ctx))
        {
            // These casts depend on IsApplicable having required exactly two SqlArgument items,
            // longitude first.
            var lng = (SqlArgument)node.ArgumentList.Arguments.First!;
            var lat = (SqlArgument)node.ArgumentList.Arguments[1];
            string longitude = GetSignedNumericLiteral(lng.Expr);
            string latitude = GetSignedNumericLiteral(lat.Expr);
            // Example: ST_GEOGPOINT(-73.9, 40.7) becomes 'POINT(-73.9 40.7)', because the negate
            // branch returns the literal text with its minus sign.
            string result = $"POINT({longitude} {latitude})";
            expr = Sql.Argument(Sql.LiteralExpr(result));
            EwiProcessor.AddEwiDecoration(expr, ctx, IssueName.FunctionAttributesRemoved,
                Zenletia.Common.AST.CommentPos.Right, "ST_GEOGPOINT");
        }
        else
        {
            // Only the name changes, so the longitude, latitude order carries over.
            expr = node.Copy(Sql.SingleNameExpr("ST_POINT"), null);
        }

        return expr;
    }

    /// <summary>
    /// Gives the literal's text for a plain, negated or explicitly positive literal, and null for
    /// anything else. For example, +2 yields '2' and a bare 1.5 yields '1.5'.
    /// </summary>
    private static string GetSignedNumericLiteral(SqlExpr expr)
    {
        if (expr is SqlNegate { Expr: SqlSignedNumericLiteral negative })
        {
            return "-" + negative.Literal.Text;
        }

        if (expr is SqlPositive { Expr: SqlSignedNumericLiteral positive })
        {
            return positive.Literal.Text;
        }

        if (expr is SqlSignedNumericLiteral literal)
        {
            return literal.Literal.Text;
        }

        return null;
    }
}
