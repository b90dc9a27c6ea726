/*
 * Wraps each argument expression as an argument node and pairs the list with a single-part
 * function name to form the call expression; an empty argument array gives a call with no
 * arguments.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utilities;

// Builds a `name(args...)` function-call expression.
public static class TSqlFunctionCallBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
    {
        var argumentList = new List<SqlArgumentBase>(arguments.Length);
        foreach (var argument in arguments)
        {
            argumentList.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(argumentList));
    }
}
