/*
 * Rejects a testbed command that receives both an object name and a --where filter.
 */
#nullable enable
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

internal static class TestbedObjectOrWhere
{
    internal const string BothPassed = "Pass [object] or --where, not both.";

    /// <summary>
    /// Passing neither is accepted, and whitespace-only values count as absent.
    /// </summary>
    internal static ValidationResult Validate(string? objectRequest, string? where) =>
        string.IsNullOrWhiteSpace(objectRequest) || string.IsNullOrWhiteSpace(where)
            ? ValidationResult.Success()
            : ValidationResult.Error(BothPassed);
}
