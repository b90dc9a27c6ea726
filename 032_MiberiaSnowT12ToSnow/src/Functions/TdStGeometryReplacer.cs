/*
 * Rewrites a NEW ST_GEOMETRY('ST_POINT', x, y) constructor into an ST_POINT(x, y) function call.
 * IsApplicable checks that there are at least three arguments, that the first is the point type
 * literal and that the constructor name matches. NewNode passes arguments 1 and 2 through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Functions;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdStGeometryReplacer : TdSingleReplaceAstDelegate<SqlNewExpr, SqlExpr, T12ToSnowReplacerContext>
{
    private const string StGeometry = "ST_GEOMETRY";
    private const string StPoint = "ST_POINT";
    
    protected override bool IsApplicable(SqlNewExpr node, T12ToSnowReplacerContext context)
    {
        Sequence<SqlArgumentBase,SqlComma> arguments = node.ArgumentList.Arguments;
        // Without the type literal and both point arguments the call cannot be rewritten.
        if (arguments.Count < 3)
        {
            return false;
        }

        // The cast throws if the first argument is not a SqlArgument. Quotes are trimmed from both
        // ends, so 'st_point' matches, and the constructor name is compared unqualified.
        return ((SqlArgument)arguments[0]).Expr is SqlLiteralExpr literal
            && literal.Literal.Text.Trim('\'').Equals(StPoint, StringComparison.OrdinalIgnoreCase) && node.Name.GetName(NameFormat.Unqualified).Equals(StGeometry, StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlExpr NewNode(SqlNewExpr node, T12ToSnowReplacerContext ctx)
    {
        var args = node.ArgumentList.Arguments;
        // Arguments after index 2 are dropped, and these two argument nodes are passed on
        // directly.
        var arg1 = args[1];
        var arg2 = args[2];
        var argList = Sql.ArgumentList(new List<SqlArgumentBase>{arg1, arg2});
        
        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)StPoint), argList);
    }
    
}
