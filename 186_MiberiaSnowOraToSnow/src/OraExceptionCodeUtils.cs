using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public static class OraExceptionCodeUtils
{
    /// <summary>
    /// Reads the program-defined exception code expr as an int if it is a numeric literal.
    /// </summary>
    public static bool TryReadExceptionCode(SqlExpr exceptionCodeExpr, out int exceptionCode)
    {
        string text = ReadExceptionCodeText(exceptionCodeExpr);
        return int.TryParse(text, out exceptionCode);
    }

    /// <summary>
    /// Picks an unused Snowflake exception code near an Oracle code that cannot be carried over directly.
    /// Codes already in scope are avoided while a free one remains in the supported range.
    /// </summary>
    public static int SubstituteFor(int exceptionCode, ICollection<int> codesAlreadyInScope)
    {
        // The nearest code in the supported range is tried first.
        int candidate = SnowflakeExceptionCodeRange.NearestSupported(exceptionCode);

        if (!codesAlreadyInScope.Contains(candidate))
        {
            return candidate;
        }

        // Search outward for the closest code that is still free, without leaving the supported range.
        int step = candidate < exceptionCode ? -1 : 1;
        int next = candidate + step;
        while (SnowflakeExceptionCodeRange.IsSupported(next))
        {
            if (!codesAlreadyInScope.Contains(next))
            {
                return next;
            }

            next += step;
        }

        // Only reachable if every code in that direction is declared in this scope already.
        return candidate;
    }

    /// <summary>
    /// Rebuilds the code text from the expression: a sign is joined to the number, quotes are
    /// stripped from literals and quoted names, and other expressions use their first and last
    /// tokens.
    /// </summary>
    private static string ReadExceptionCodeText(SqlExpr exceptionCodeExpr)
    {
        switch (exceptionCodeExpr)
        {
            case SqlSignedNumericLiteral signedNumericLiteral:
                return (signedNumericLiteral.Sign.HasValue ? signedNumericLiteral.Sign.Value.Operator.Text : string.Empty) + signedNumericLiteral.Literal.Text;
            case SqlLiteralExpr literalExpr:
                return literalExpr.Literal.Text.Replace("'", string.Empty);
            case SqlSingleNameExpr singleNameExpr:
                return singleNameExpr.Name.Text.Replace("\"", string.Empty);
            default:
                return (exceptionCodeExpr as Compound)?.GetStart().Text + (exceptionCodeExpr as Compound)?.GetEnd().Text;
        }
    }
}
