/*
 * Options for listing unsolved constraints, either for one object or for the tables a WHERE clause
 * matches. Flags can add branches already marked non-coverable, or keep only the constraints that
 * a predicate_fills entry can be keyed to.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public sealed class ListUnsolvedSettings : CommandSettings
{
    [CommandArgument(0, "[object]")]
    [Description("Optional object (fully-qualified name or code_unit_id). For a table, lists constraints that affect it. Omit to scan the whole workload.")]
    public string? Object { get; set; }

    /// <summary>
    /// These properties use init accessors, so ordinary code cannot change them after the object is
    /// created.
    /// </summary>
    [CommandOption("--include-non-coverable")]
    [Description("Also list branches already marked non-coverable by an enrichment fill, so a wrong verdict can be re-proposed.")]
    public bool IncludeNonCoverable { get; init; }

    [CommandOption("--fillable")]
    [Description("List only constraints a predicate_fills entry can be keyed to: those with a branch id and a resolved table and column.")]
    public bool Fillable { get; init; }

    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause selecting Code Unit Registry tables. Writes each matched table's scoped unsolved view from one state read and prints each table's unsolved count. Cannot be combined with [object].")]
    public string? Where { get; init; }

    /// <summary>
    /// Validation is handed to TestbedObjectOrWhere with both the positional object and --where.
    /// The help text states that the two cannot be combined.
    /// </summary>
    public override ValidationResult Validate() => TestbedObjectOrWhere.Validate(this.Object, this.Where);
}
