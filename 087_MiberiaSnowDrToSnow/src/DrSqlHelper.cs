using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

internal static class DrSqlHelper
{
    /// <summary>
    /// Only calculation operations get parentheses, because those are what operator precedence
    /// could regroup; names, literals and function calls are returned as is.
    /// </summary>
    internal static SqlExpr Parenthesize(SqlExpr expr) =>
        expr is SqlCalculationOperation
            ? Sql.ParenthesizedExpr(new List<SqlExpr> { expr })
            : expr;

    /// <summary>
    /// Returns the inner expression when <paramref name="expr"/> is a call to
    /// <paramref name="functionName"/> (case-insensitive) holding at least one
    /// argument; otherwise returns <paramref name="expr"/> unchanged.
    /// </summary>
    internal static SqlExpr UnwrapUnaryFunction(SqlExpr expr, string functionName) =>
        expr is SqlFunctionExpr fn
            && fn.GetFunctionName().Equals(functionName, StringComparison.OrdinalIgnoreCase)
            && fn.ArgumentList.Arguments.Any()
            && fn.ArgumentList.Arguments.First.GetExpr() is { } innerExpr
            ? innerExpr
            : expr;

    /// <summary>
    /// Removes a Druid <c>MV_TO_ARRAY</c> wrapper around an expression.
    /// </summary>
    internal static SqlExpr UnwrapMvToArray(SqlExpr expr) =>
        UnwrapUnaryFunction(expr, "MV_TO_ARRAY");

    /// <summary>
    /// Returns <c>true</c> when the SQL literal kind is one of the string
    /// literal kinds.
    /// </summary>
    internal static bool IsStringLiteralKind(Miberia.AnsiSql.AST.LiteralKind kind) => kind
        is Miberia.AnsiSql.AST.LiteralKind.String
           or Miberia.AnsiSql.AST.LiteralKind.NLiteral
           or Miberia.AnsiSql.AST.LiteralKind.Backtick
           or Miberia.AnsiSql.AST.LiteralKind.Blob;

    /// <summary>
    /// Returns the dataSource string contents of every argument when every
    /// argument of a Druid <c>APPEND</c> table function is a string literal,
    /// or <c>null</c> when the call has no arguments or any argument is not a
    /// string literal.
    /// </summary>
    internal static IReadOnlyList<string>? TryGetAppendDatasourceNames(SqlFunctionExpr append)
    {
        // An empty argument list yields null rather than an empty list, so callers treat APPEND()
        // like a call with non-literal arguments.
        var arguments = append.ArgumentList.Arguments;
        if (!arguments.Any())
        {
            return null;
        }

        var names = new List<string>();
        foreach (var arg in arguments)
        {
            // Hex strings and quoted identifiers count as string kinds here, so those arguments
            // are accepted as data source names too.
            if (arg.GetExpr() is SqlLiteralExpr lit && IsStringLiteralKind(lit.Literal.Kind))
            {
                // The plain format is used so the stored name is the literal's contents rather
                // than its SQL spelling.
                names.Add(lit.GetLiteral(Miberia.AnsiSql.AST.LiteralFormat.Unquoted));
                continue;
            }

            // One non-literal argument rejects the whole call; names collected so far are
            // discarded.
            return null;
        }

        return names;
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
