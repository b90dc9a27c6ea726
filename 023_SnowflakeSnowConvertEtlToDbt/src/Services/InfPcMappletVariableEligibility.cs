using System;
using Snowflake.SnowConvert.InfPc.AST;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Determines whether an Informatica PowerCenter mapplet (reusable transformation) variable can be
/// safely rewritten with the automatic expression converter.
/// </summary>
public static class InfPcMappletVariableEligibility
{
    /// <summary>
    /// Checks if a given <see cref="InfPcMappingVariable"/> can be rewritten automatically. Variables that are not
    /// user defined and parameters are supported, expression variables are not. Any other variable is supported
    /// when it has no aggregation function or when its aggregation function is MAX, MIN or COUNT.
    /// </summary>
    public static bool IsSupported(InfPcMappingVariable variable)
    {
        // I. Variables that are not user defined and parameters are supported.
        if (string.Equals(
            variable.UserDefined.Value?.Value.AsString() ?? string.Empty,
            "NO",
            StringComparison.OrdinalIgnoreCase))
        {
            // The NO test runs first, so a system variable is accepted even when it is flagged as
            // an expression variable or has an unsupported aggregation.
            return true;
        }

        // A missing IsParam value becomes an empty string and fails this test rather than
        // throwing.
        if (string.Equals(
            variable.IsParam.Value?.Value.AsString() ?? string.Empty,
            "YES",
            StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // II. Expression variables are not supported.
        if (string.Equals(
            variable.IsExpressionVariable.Value?.Value.AsString() ?? string.Empty,
            "YES",
            StringComparison.OrdinalIgnoreCase))
        {
            // Only reached for user-defined, non-parameter variables, so an expression variable
            // here is always rejected.
            return false;
        }

        // III. AggFunction check
        //
        //   A variable without an aggregation function is supported. Otherwise only the functions
        //   MAX, MIN and COUNT are supported.
        var supportedFunctions = new[] { "MAX", "MIN", "COUNT" };

        var aggFunction = variable.AggFunction.Value?.Value.AsString();
        // Both a missing aggregation attribute and an empty one count as no aggregation.
        if (string.IsNullOrEmpty(aggFunction))
        {
            return true;
        }

        // Trimming makes " max " match MAX; the comparison also ignores case.
        var trimmedAggFunction = aggFunction.Trim();

        return supportedFunctions.Contains(
            trimmedAggFunction,
            StringComparer.OrdinalIgnoreCase);
    }
}
