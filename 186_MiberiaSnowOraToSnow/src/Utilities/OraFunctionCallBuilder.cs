/*
 * Builds a function-call AST node from a function name and argument expressions, wrapping the
 * arguments in order. Passing no arguments yields an empty argument list.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow.Utilities;
public static class OraFunctionCallBuilder
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SqlFunctionExpr Call(string functionName, params SqlExpr[] arguments)
    {
        var args = new List<SqlArgumentBase>(arguments.Length);
        foreach (var argument in arguments)
        {
            args.Add(Sql.Argument(argument));
        }

        return Sql.FunctionExpr(Sql.SingleNameExpr(functionName), Sql.ArgumentList(args));
    }
}
