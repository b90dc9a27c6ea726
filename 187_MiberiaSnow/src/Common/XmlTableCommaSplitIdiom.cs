/*
 * Recognizes an XML table input built as a double-quote literal, a REPLACE(source, needle,
 * replacement) call and another double-quote literal, all joined by concatenation, and extracts
 * the source and needle expressions. TryGetParts flattens and unwraps that input, checks each
 * piece in turn and returns false at the first mismatch. IsExactCommaDelimiter then separates a
 * bare comma needle from a padded one.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.Common;

internal static class XmlTableCommaSplitIdiom
{
    private const string XmlQuote = "\"";
    private const string CommaDelimiter = ",";

    public static bool TryGetParts(
        SqlXmlTableFactor node,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlExpr? sourceExpr,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlExpr? delimiterExpr)
    {
        sourceExpr = null;
        delimiterExpr = null;

        // Any COLUMNS or PASSING option rules out the idiom, whatever the input expression is.
        foreach (SqlXmlTableFunctionOptions option in node.Function.Options)
        {
            if (option is SqlXmlColumns or SqlXmlPassingClause)
            {
                return false;
            }
        }

        // Nested concatenations flatten left to right, so ((a + b) + c) and (a + (b + c)) both
        // give [a, b, c]. The middle operand must be a three-argument call whose name, after quote
        // removal, equals REPLACE ignoring case.
        List<SqlExpr> operands = FlattenConcatenation(node.Function.Expr);
        if (operands.Count != 3 ||
            !IsXmlQuoteLiteral(operands[0]) ||
            !IsXmlQuoteLiteral(operands[2]) ||
            operands[1] is not SqlFunctionExpr replaceCall ||
            !string.Equals(
                LiteralEmitterUtils.RemoveMultipleQuotes(
                    FunctionArgumentUtils.GetFunctionName(replaceCall, NameFormat.Complete)),
                "REPLACE",
                StringComparison.OrdinalIgnoreCase) ||
            replaceCall.ArgumentList.Arguments.Count != 3)
        {
            return false;
        }

        if (replaceCall.ArgumentList.Arguments[1].GetExpr() is not SqlLiteralExpr needle ||
            replaceCall.ArgumentList.Arguments[2].GetExpr() is not SqlLiteralExpr replacement)
        {
            return false;
        }

        // The needle must be a comma once trimmed, so both "," and " , " pass. The replacement
        // must be the untrimmed needle wrapped in double quotes: a needle ", " requires quote,
        // comma, space, quote.
        string text = needle.GetLiteral();
        if (text.Trim() != CommaDelimiter ||
            replacement.GetLiteral() != $"{XmlQuote}{text}{XmlQuote}")
        {
            return false;
        }

        // The outputs are set only here, so every false return leaves both null. The delimiter is
        // the needle literal itself, spaces included.
        sourceExpr = replaceCall.ArgumentList.Arguments[0].GetExpr();
        delimiterExpr = needle;
        return true;
    }

    public static bool IsExactCommaDelimiter(SqlExpr delimiterExpr)
    {
        // Returns true only when the literal text is exactly one comma. A padded needle such as "
        // , ", which TryGetParts accepts, gives false here.
        return delimiterExpr is SqlLiteralExpr literal &&
               literal.GetLiteral() == CommaDelimiter;
    }

    private static List<SqlExpr> FlattenConcatenation(SqlExpr expr)
    {
        List<SqlExpr> operands = [];
        Collect(expr, operands);
        return operands;
    }

    private static void Collect(SqlExpr expr, List<SqlExpr> operands)
    {
        expr = Unwrap(expr);
        if (expr is SqlConcatenation concat)
        {
            Collect(concat.Left, operands);
            Collect(concat.Right, operands);
            return;
        }

        operands.Add(expr);
    }

    private static SqlExpr Unwrap(SqlExpr expr)
    {
        // Only parentheses that hold exactly one expression are stripped, repeatedly, so ((x))
        // becomes x while a multi-item parenthesized list stays as it is.
        while (expr is SqlParenthesizedExpr { Expr.Count: 1 } wrapped)
        {
            expr = wrapped.Expr[0];
        }

        return expr;
    }

    private static bool IsXmlQuoteLiteral(SqlExpr expr)
    {
        return Unwrap(expr) is SqlLiteralExpr literal &&
               literal.GetLiteral() == XmlQuote;
    }
}
