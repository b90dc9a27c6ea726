/*
 * Holds the testbed validate arguments: an optional positional object and an optional --where
 * filter. Validate passes both values to TestbedObjectOrWhere.Validate, so the rule on combining
 * them lives there. Spectre.Console.Cli runs that check after binding the arguments.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

/// <summary>
/// <c>testbed validate</c> arguments. Slice 2(d) adds the optional <c>object</c> scope.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class ValidateSettings : CommandSettings
{
    [CommandArgument(0, "[object]")]
    [Description("Optional object (fully-qualified name or code_unit_id). Omit to validate the whole workload.")]
    public string? Object { get; set; }

    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause selecting Code Unit Registry tables. Writes each matched table's scoped readiness view from one state read and prints each table's verdict. Cannot be combined with [object].")]
    public string? Where { get; init; }

    public override ValidationResult Validate() => TestbedObjectOrWhere.Validate(Object, Where);
}
