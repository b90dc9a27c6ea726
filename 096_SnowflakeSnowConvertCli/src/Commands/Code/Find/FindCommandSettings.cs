/*
 * Binds the find command's filter expression and its switch for lifting the display limit, and
 * declares the JSON result record that carries the listed items, a total count and a truncation
 * flag.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code.Find;

[ExcludeFromCodeCoverage]
public class FindCommandSettings : CommandSettings
{
    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause to filter objects to find. Run 'scai code where' for syntax reference.")]
    public string? WhereClause { get; set; }
    [CommandOption("--no-limit")]
    [Description("Disables the limit on the number of objects to display. By default, the number of objects is limited to 100.")]
    public bool NoLimit { get; set; }
}

public sealed record FindCommandJsonResult(
    IReadOnlyList<FindCodeUnitJsonItem> Items,
    int Total,
    bool Truncated);
