/*
 * Options for testbed row generation: row count, seed, an extra-coverage switch and a registry
 * WHERE filter. Validate checks only the row count.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public sealed class GenerateSettings : CommandSettings
{
    /// <summary>
    /// The upper bound Validate enforces on --rows.
    /// </summary>
    private const int MaxRows = 10_000_000;

    [CommandOption("--rows <N>")]
    [Description("Target row count per table (overrides the mined per-table default).")]
    public int? Rows { get; set; }

    [CommandOption("--seed <N>")]
    [Description("Deterministic generation seed (overrides the mined per-table seed).")]
    public int? Seed { get; set; }

    [CommandOption("--extra-coverage")]
    [Description("Generate extra rows to exercise more converted code paths (inert until extra-coverage generation lands).")]
    [DefaultValue(false)]
    public bool ExtraCoverage { get; set; }

    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause selecting Code Unit Registry tables to generate (e.g. \"id = '...'\" or \"source.name = 'ORDERS'\"). Run 'scai code where' for syntax. Matching tables are generated; existing CSVs in each table's compile cluster are immutable parents.")]
    public string? Where { get; set; }

    /// <summary>
    /// Spectre calls Validate after it binds the options. A null Rows, meaning the option was
    /// omitted, passes at once. For example, -1 fails, 0 passes, 10000000 passes and 10000001
    /// fails. Seed and Where are not checked here.
    /// </summary>
    public override ValidationResult Validate()
    {
        if (this.Rows is null)
        {
            return ValidationResult.Success();
        }

        if (this.Rows < 0)
        {
            return ValidationResult.Error("--rows must not be negative.");
        }

        if (this.Rows > GenerateSettings.MaxRows)
        {
            // N0 formats the limit with group separators, so in an English culture the message
            // reads 10,000,000.
            return ValidationResult.Error($"--rows must not exceed {GenerateSettings.MaxRows:N0} (in-memory generation limit).");
        }

        return ValidationResult.Success();
    }
}
