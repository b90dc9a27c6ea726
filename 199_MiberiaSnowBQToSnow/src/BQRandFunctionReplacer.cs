/*
 * Replaces a zero-argument RAND() with UNIFORM(CAST(0 AS FLOAT), CAST(1 AS FLOAT), RANDOM()),
 * reusing the original node through Copy.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQRandFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
{
    protected override object SelectionKey => "RAND";

    protected override bool IsApplicable(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        // RAND calls that take arguments are not rewritten by this delegate.
        return node.ArgumentList.Arguments.Count == 0;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
    {
        // UNIFORM returns integers when both bounds are integers. Casting 0 and 1 to FLOAT makes
        // it return fractional values between them, as RAND does.
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(FloatBound(0)),
            Sql.Argument(FloatBound(1)),
            Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("RANDOM"), argumentList: null))
        };

        return node.Copy(Sql.SingleNameExpr("UNIFORM"), Sql.ArgumentList(arguments), ctx);
    }

    private static SqlExpr FloatBound(int value) =>
        Sql.ExplicitCast(Sql.LiteralExpr(value), Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Float)));
}
