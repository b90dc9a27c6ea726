using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Commands.Data;

/// <summary>
/// Spectre rendering shared by the <c>data setup</c> and <c>data setup destroy</c> command actions.
/// Static helpers extracted from the actions so their bodies stayed flat (SonarQube cognitive
/// complexity) and so the rendering — the largest pure-logic chunk there — is unit-testable
/// against an <c>AnsiConsoleFactory.CreateTestConsole</c>. Lives in the CLI assembly because it
/// depends on <c>Spectre.Console</c>, which the Core/Common assemblies deliberately avoid.
/// </summary>
internal static class DataSetupConsole
{
  /// <summary>
  /// Renders the standard <c>data setup</c> header: title, config table,
  /// blank line, separator, blank line. Optional rows (e.g. <c>Engine</c> for the DEW setup)
  /// can be inserted between the warehouse row and the optional Custom Image row via
  /// <paramref name="extraRows"/>.
  /// </summary>
  public static void WriteSetupHeader(
    IAnsiConsole console,
    string title,
    string computePool,
    string warehouse,
    string customImage,
    DataConnectionIdentity identity,
    IEnumerable<(string Name, string Value)>? extraRows = null
  )
  {
    // Order matters: the header, table, blank line, separator and blank line together form the
    // fixed block the setup and destroy actions print before their own output.
    console.CliHeader(title);
    WriteConfigTable(console, computePool, warehouse, customImage, identity, extraRows);
    console.Spacing();
    console.Separator();
    console.Spacing();
  }

  public static void WriteConfigTable(
    IAnsiConsole console,
    string computePool,
    string warehouse,
    string customImage,
    DataConnectionIdentity identity,
    IEnumerable<(string Name, string Value)>? extraRows = null
  )
  {
    // Label width 20 keeps the value column aligned across every row, including caller-supplied
    // extra rows and the identity rows appended below.
    var configTable = ConsoleFormatters.CreateConfigTable(labelWidth: 20);
    ConsoleFormatters.AddConfigRow(configTable, "Compute Pool", computePool);
    ConsoleFormatters.AddConfigRow(configTable, "Warehouse", warehouse);

    // A null extraRows is treated as empty, so callers that pass nothing get only the standard
    // rows.
    foreach (var extra in extraRows ?? [])
    {
      ConsoleFormatters.AddConfigRow(configTable, extra.Name, extra.Value);
    }

    // Whitespace-only custom images are treated as absent, so the row appears only when a real
    // image was given.
    if (!string.IsNullOrWhiteSpace(customImage))
    {
      ConsoleFormatters.AddConfigRow(configTable, "Custom Image", customImage);
    }

    // Identity rows go last, after the optional Custom Image row, so the compute rows always stay
    // grouped above them.
    DataIdentitySection.AppendTo(configTable, identity);
    console.Write(configTable);
  }
}
