using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Reads the written text out of SQL Server string literals used by the <c>FOR XML</c>
/// matchers; anything that is not a literal reads as empty.
/// </summary>
public static class TSqlForXmlLiteral
{
    public static string GetValue(SqlExpr expression)
    {
        // Non-literal expressions read as empty, which every caller here treats as a decline.
        return expression is ISqlLiteral literal
            ? literal.GetLiteral(LiteralFormat.Unquoted)
            : string.Empty;
    }
}
