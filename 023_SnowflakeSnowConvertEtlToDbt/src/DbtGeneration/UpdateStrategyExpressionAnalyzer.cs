using System.Linq;
using Snowflake.SnowConvert.InfExpr.AST;
using Snowflake.SnowConvert.InfExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Provides analysis of Update Strategy expressions in DataStage/InformaticaPC.
/// Determines which DML operations (INSERT, UPDATE, DELETE, REJECT) a given expression supports.
/// </summary>
public static class UpdateStrategyExpressionAnalyzer
{
    /// <summary>
    /// Bit flags for identifying which DML operations an Update Strategy expression uses.
    /// </summary>
    [Flags]
    public enum UpdateStrategyOperations
    {
        None = 0,
        Insert = 1,
        Update = 2,
        Delete = 4,
        Reject = 8
    }

    /// <summary>
    /// Analyzes an Update Strategy expression and returns the operations it supports.
    /// Handles literal values (DD_INSERT=0, DD_UPDATE=1, DD_DELETE=2, DD_REJECT=3)
    /// and functions (IIF, DECODE) that can choose between values dynamically.
    /// </summary>
    public static UpdateStrategyOperations AnalyzeExpression(string expression)
    {
        // The literal and numeric shortcuts below use the trimmed text, while the parser gets the
        // untrimmed expression.
        var trimmed = expression.Trim();

        if ("DD_INSERT".Equals(trimmed, StringComparison.OrdinalIgnoreCase))
            return UpdateStrategyOperations.Insert;
        if ("DD_UPDATE".Equals(trimmed, StringComparison.OrdinalIgnoreCase))
            return UpdateStrategyOperations.Update;
        if ("DD_DELETE".Equals(trimmed, StringComparison.OrdinalIgnoreCase))
            return UpdateStrategyOperations.Delete;
        if ("DD_REJECT".Equals(trimmed, StringComparison.OrdinalIgnoreCase))
            return UpdateStrategyOperations.Reject;

        // Bare integers outside 0 to 3 fall back to Insert here, whereas the same out-of-range
        // literal inside a parsed expression throws.
        if (int.TryParse(trimmed, out var numericValue))
        {
            return numericValue switch
            {
                0 => UpdateStrategyOperations.Insert,
                1 => UpdateStrategyOperations.Update,
                2 => UpdateStrategyOperations.Delete,
                3 => UpdateStrategyOperations.Reject,
                _ => UpdateStrategyOperations.Insert
            };
        }

        // Parser failures are rewrapped with the expression text, but NotSupportedException passes
        // through unchanged so callers can tell unsupported constructs from parse errors.
        try
        {
            var parser = new InfExprParser();
            var parsedExpr = parser.ParseExpr(expression);
            return AnalyzeExpressionAst(parsedExpr);
        }
        catch (Exception ex) when (ex is not NotSupportedException)
        {
            throw new InvalidOperationException($"Failed to parse Update Strategy expression: {expression}", ex);
        }
    }

    /// <summary>
    /// Analyzes an InfExpr AST node to determine which Update Strategy operations
    /// it can produce. Handles identifiers, literals, function calls, and nested expressions.
    /// </summary>
    private static UpdateStrategyOperations AnalyzeExpressionAst(InfExprExpression expr)
    {
        // Result is the union of every operation any branch can yield; for example IIF(c,
        // DD_UPDATE, DD_DELETE) gives Update | Delete = 6.
        switch (expr)
        {
            case InfExprIdAccess idAccess:
            {
                // NULL is the Informatica default for Update Strategy — treat as INSERT
                var keyword = idAccess.Id.Text;
                if ("DD_INSERT".Equals(keyword, StringComparison.OrdinalIgnoreCase) ||
                    "NULL".Equals(keyword, StringComparison.OrdinalIgnoreCase))
                    return UpdateStrategyOperations.Insert;
                if ("DD_UPDATE".Equals(keyword, StringComparison.OrdinalIgnoreCase))
                    return UpdateStrategyOperations.Update;
                if ("DD_DELETE".Equals(keyword, StringComparison.OrdinalIgnoreCase))
                    return UpdateStrategyOperations.Delete;
                if ("DD_REJECT".Equals(keyword, StringComparison.OrdinalIgnoreCase))
                    return UpdateStrategyOperations.Reject;
                // Unrecognized column reference: conservatively assume all operations.
                return UpdateStrategyOperations.Insert | UpdateStrategyOperations.Update | UpdateStrategyOperations.Delete | UpdateStrategyOperations.Reject;
            }
            case InfExprLiteralExpr literalExpr:
            {
                var value = literalExpr.Value.Text;
                // Non-integer literals, such as strings, throw rather than guess an operation.
                if (!int.TryParse(value, out var intValue))
                {
                    throw new NotSupportedException($"Unsupported literal in Update Strategy expression: {value}");
                }
                return intValue switch
                {
                    0 => UpdateStrategyOperations.Insert,
                    1 => UpdateStrategyOperations.Update,
                    2 => UpdateStrategyOperations.Delete,
                    3 => UpdateStrategyOperations.Reject,
                    _ => throw new NotSupportedException($"Unsupported numeric literal: {intValue}"),
                };
            }
            // Only IIF and DECODE are accepted; any other function throws NotSupportedException.
            case InfExprCall call:
                return AnalyzeCallExpression(call);
            // Parentheses add no meaning, so the inner expression is analyzed directly.
            case InfExprNestedExpr nested:
                return AnalyzeExpressionAst(nested.Expr);
            default:
                throw new NotSupportedException(
                    $"Unsupported expression type in Update Strategy: {expr.GetType().Name}");
        }
    }

    /// <summary>
    /// Analyzes function calls used in Update Strategy expressions.
    /// Only IIF and DECODE are valid here, as they can return different operation values
    /// depending on runtime conditions. Each contributes all its possible return branches.
    /// </summary>
    private static UpdateStrategyOperations AnalyzeCallExpression(InfExprCall call)
    {
        var functionName = call.FunctionName.Text;

        if ("IIF".Equals(functionName, StringComparison.OrdinalIgnoreCase))
        {
            // Argument 0 is the condition and is never analyzed; only the returned branches
            // matter.
            if (call.Args.Count < 2)
                throw new InvalidOperationException("IIF requires at least 2 arguments");

            var then = AnalyzeExpressionAst(call.Args[1]);
            // A two-argument IIF yields NULL for its missing else branch, which is treated as INSERT.
            var else_ = call.Args.Count > 2 ? AnalyzeExpressionAst(call.Args[2]) : UpdateStrategyOperations.Insert;
            return then | else_;
        }

        if ("DECODE".Equals(functionName, StringComparison.OrdinalIgnoreCase))
        {
            var result = UpdateStrategyOperations.None;

            // DECODE(expr, search1, result1, [search2, result2], ... [, default])
            // Skip first arg (expr to match against). Values alternate starting at index 2:
            for (int i = 2; i < call.Args.Count; i += 2)
            {
                // Result positions are 2, 4, 6...; with DECODE(x, 1, DD_INSERT, 2, DD_DELETE) the
                // indices 2 and 4 yield Insert | Delete.
                result |= AnalyzeExpressionAst(call.Args[i]);
            }

            // Even arg count means last arg is the default — it is also a possible output
            if (call.Args.Count % 2 == 0)
            {
                result |= AnalyzeExpressionAst(call.Args[call.Args.Count - 1]);
            }

            return result;
        }

        throw new NotSupportedException($"Unsupported function in Update Strategy expression: {functionName}");
    }
}
