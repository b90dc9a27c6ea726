using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Presentation helpers for the warning list a testbed result carries, kept out of the
/// command handler so that it only wires commands to services.
/// </summary>
internal static class TestbedGenerateWriter
{
    /// <summary>
    /// Caps the warnings quoted inline; with 12 warnings, 5 are shown and a sixth line reads "…and
    /// 7 more".
    /// </summary>
    private const int MaxListedWarnings = 5;

    /// <summary>
    /// Only quotes the first few warnings inline; the rest are summarised by count.
    /// </summary>
    public static IReadOnlyList<IRenderable> BuildWarningDetails(IReadOnlyList<string> warnings)
    {
        List<IRenderable> details = new();
        foreach (string warning in warnings.Take(MaxListedWarnings))
        {
            details.Add(new Markup(ConsoleFormatters.WarningColor($"  {warning}")));
        }

        if (warnings.Count > MaxListedWarnings)
        {
            int remaining = warnings.Count - MaxListedWarnings;
            details.Add(new Markup(ConsoleFormatters.WarningColor(
                $"  …and {remaining.ToString("N0", System.Globalization.CultureInfo.InvariantCulture)} more " +
                "(all are listed with --json and in generate-summary.json)")));
        }

        return details;
    }
}
