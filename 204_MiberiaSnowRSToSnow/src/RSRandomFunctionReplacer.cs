/*
 * Replaces a zero-argument RANDOM call with UNIFORM(lower, upper, RANDOM()), where the bounds are
 * 0 and 1, each explicitly cast to Decimal.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSRandomFunctionReplacer :
    SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
{
    protected override object SelectionKey => "RANDOM";

    /// <summary>
    /// Admits RANDOM only with no arguments and only when its name is a plain single name or the
    /// type solver does not identify it as a user-defined function, so a qualified RANDOM resolving
    /// to a UDF stays as it is.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext ctx)
        => node.ArgumentList.Arguments.Count == 0
        && (node.Name is SqlSingleNameExpr
            || !ctx.TypeSolver.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out Miberia.AnsiSql.SymbolTable.SqlSymbolType _));

    protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        var argumentList = new List<SqlArgumentBase>
        {
            Sql.Argument(FloatBound(0)),
            Sql.Argument(FloatBound(1)),
            Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("RANDOM")))
        };

        // The copy keeps everything else about the node but takes the new name UNIFORM and the
        // three new arguments.
        return node.Copy(Sql.SingleNameExpr("UNIFORM"), Sql.ArgumentList(argumentList), ctx);
    }

    /// <summary>
    /// Builds an explicit cast of the integer literal to Decimal, so 0 and 1 reach UNIFORM as
    /// decimal bounds rather than as bare integers.
    /// </summary>
    private static SqlExpr FloatBound(int value)
    {
        return Sql.ExplicitCast(Sql.LiteralExpr(value), Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Decimal)));
    }
}
