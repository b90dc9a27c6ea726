/*
 * Arguments for show-code-unit. The JSON path is positional and required, and the code unit is
 * picked with --id (an occurrence) or --code-unit-id; the command rejects runs that give neither.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

/// <summary>
/// Settings for displaying a code unit together with all its occurrences.
/// </summary>
public sealed class SqlDynamicShowCodeUnitSettings : CommandSettings
{
    [CommandArgument(0, "<JSON_FILE>")]
    [Description("Path to the dynamic SQL analysis JSON file")]
    public string JsonFile { get; set; } = string.Empty;

    /// <summary>
    /// Nullable, so an omitted option can be told apart from an explicit 0.
    /// </summary>
    [CommandOption("--id <ID>")]
    [Description("Occurrence ID to locate the code unit")]
    public int? Id { get; set; }

    [CommandOption("--code-unit-id <CODE_UNIT_ID>")]
    [Description("Code unit identifier to display")]
    public string? CodeUnitId { get; set; }
}
