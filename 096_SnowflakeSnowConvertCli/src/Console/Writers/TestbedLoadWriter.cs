/*
 * Builds the markup line confirming the source connection opened, with the connection name in bold
 * and the source clock reading, or "an unknown time" when the clock is null.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Renders the load command's connection lines.
/// </summary>
internal static class TestbedLoadWriter
{
    public static string SourceCheckPassed(string sourceConnection, string sourceClock) =>
        ConsoleFormatters.SuccessColor("Source connection ")
        + ConsoleFormatters.Bold(sourceConnection)
        + ConsoleFormatters.SuccessColor(" opened; its clock reads " + (sourceClock ?? "an unknown time"));
}
