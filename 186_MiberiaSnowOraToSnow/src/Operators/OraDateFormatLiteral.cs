/*
 * Recognises TO_DATE and TO_TIMESTAMP calls whose second argument is a string literal and reports
 * that format text. TryGetConversionFormat checks the call shape and name, then
 * TryGetFormatLiteral reads the literal, and IsTimeBearingDateConversion builds on both.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.Operators;

// Whether a date-producing Oracle string format carries a time-of-day
// component.
internal static class OraDateFormatLiteral
{
    internal static bool IsTimeBearingDateConversion(SqlExpr expr)
    {
        if (!TryGetConversionFormat(expr, out var format) || format == null)
            return false;

        // Case-insensitive substring search, so 'YYYY-MM-DD HH24:MI' returns true and 'YYYY-MM-DD'
        // returns false.
        return format.Contains("HH", System.StringComparison.OrdinalIgnoreCase)
            || format.Contains("MI", System.StringComparison.OrdinalIgnoreCase)
            || format.Contains("SS", System.StringComparison.OrdinalIgnoreCase)
            || format.Contains("FF", System.StringComparison.OrdinalIgnoreCase);
    }

    internal static bool TryGetConversionFormat(SqlExpr expr, out string format)
    {
        format = null;
        // The expression is first passed through OraNumToDsIntervalShape.Unwrap; whatever remains
        // must be a function call.
        if (OraNumToDsIntervalShape.Unwrap(expr) is not SqlFunctionExpr function)
            return false;

        var functionName = FunctionArgumentUtils.GetFunctionName(function);
        if (string.IsNullOrEmpty(functionName)
            || (!string.Equals(functionName, "TO_DATE", System.StringComparison.OrdinalIgnoreCase)
                && !string.Equals(functionName, "TO_TIMESTAMP", System.StringComparison.OrdinalIgnoreCase)))
            return false;

        if (!TryGetFormatLiteral(function, out var parsedFormat))
            return false;

        format = parsedFormat;
        return true;
    }

    internal static bool TryGetFormatLiteral(SqlFunctionExpr function, out string format)
    {
        // Index 1 is the second argument; a missing argument list, a missing argument or a
        // non-literal format all return false with format left empty.
        format = string.Empty;
        if ((function.ArgumentList is { } argumentList ? FunctionArgumentUtils.GetArgumentAt(argumentList.Arguments, 1) : null) is not SqlArgument formatArg
            || formatArg.Expr is not SqlLiteralExpr literalExpr)
            return false;

        format = literalExpr.Literal.Text;
        return true;
    }
}
