using System;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// Resolves Update Strategy control values carried from an upstream Expression port link.
/// </summary>
internal static class UpdateStrategyBarePortControlCarrier
{
    /// <summary>
    /// Resolves the recognized control expression from an Expression carrier.
    /// </summary>
    public static string ResolveControlExpression(
        ExpressionTransformation carrier,
        string? updateStrategyExpression)
    {
        // A null or blank expression resolves to an empty string and skips the carrier lookup.
        var expression = updateStrategyExpression?.Trim() ?? string.Empty;
        if (string.IsNullOrEmpty(expression))
            return expression;

        // When the expression is just a port name, it is swapped for that port's expression on the
        // carrier, matched without regard to case. Ports with blank expressions are skipped. With
        // no match, the trimmed text is returned unchanged.
        return carrier.OutputColumns
            .OfType<ColumnExpression>()
            .FirstOrDefault(c =>
                string.Equals(c.Name, expression, StringComparison.OrdinalIgnoreCase) &&
                !string.IsNullOrWhiteSpace(c.Expression))
            ?.Expression
            ?? expression;
    }

    /// <summary>
    /// Determines whether the Update Strategy plus its carrier resolve to control-column dispatch.
    /// </summary>
    public static bool TryResolveDispatch(
        UpdateStrategyTransformation updateStrategy,
        ExpressionTransformation carrier,
        out string resolvedExpression,
        out UpdateStrategyExpressionAnalyzer.UpdateStrategyOperations operations)
    {
        resolvedExpression = ResolveControlExpression(carrier, updateStrategy.UpdateStrategyExpression);
        operations = UpdateStrategyScriptingPlanner.AnalyzeOperations(resolvedExpression);
        // Dispatch holds only when the resolved expression selects by control column and its
        // delete combination is supported. Both out values are set even when this returns false.
        return UpdateStrategyScriptingPlanner.IsControlColumnDispatch(operations) &&
               !UpdateStrategyScriptingPlanner.IsUnsupportedDeleteCombination(operations);
    }
}
