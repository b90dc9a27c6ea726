using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

internal static class TSqlPropertyLiteralDispatch
{
    /// <summary>Returns the text of an argument at the given index, or an empty string if the argument is absent or not a literal.</summary>
    internal static string GetLiteral(SqlFunctionExpr node, int index)
    {
        // A missing argument gives a null expression, which falls to the empty-string case.
        SqlExpr expr = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, index)?.Expr;
        return expr switch
        {
            SqlLiteralExpr literal => literal.GetLiteral(),
            SqlNLiteralExpr nLiteral => nLiteral.GetLiteral(),
            _ => string.Empty
        };
    }

    /// <summary>Returns <see langword="true"/> when the argument at the given index is a string or national string literal.</summary>
    internal static bool IsStringLiteral(SqlFunctionExpr node, int index)
    {
        SqlExpr expr = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, index)?.Expr;
        // A plain literal counts only when its kind is String or NString; numeric literals are
        // excluded.
        return (expr is SqlLiteralExpr literalExpr
                && literalExpr.Literal?.Kind is LiteralKind.String or LiteralKind.NString)
               || expr is SqlNLiteralExpr;
    }
}
