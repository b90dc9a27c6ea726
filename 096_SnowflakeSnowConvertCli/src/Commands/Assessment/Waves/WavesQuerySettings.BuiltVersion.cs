/*
 * Holds the parsed arguments for a waves query. The positional operation names one of the listed
 * query kinds, and each remaining option applies only to the operations its description names.
 * Numeric defaults are set both by attribute and by initializer, so they hold however the settings
 * object is created.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

#nullable enable
namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>Parameters for waves query operations.</summary>
public sealed class WavesQuerySettings : CommandSettings
{
    [CommandArgument(0, "<OPERATION>")]
    [Description("schemas | sinks | roots | relations | find | upstream | downstream | flow | closure")]
    public string Operation { get; set; } = string.Empty;

    /// <summary>
    /// Starts as an empty array so it is never null; repeating --id collects several values.
    /// </summary>
    [CommandOption("--id <ID>")]
    [Description("Code unit id (repeatable for closure)")]
    public string[] Ids { get; set; } = [];

    [CommandOption("--ids-file <FILE>")]
    [Description("Closure seeds from a file: a JSON array of ids, or one id per line")]
    public string? IdsFile { get; set; }

    [CommandOption("--name <TEXT>")]
    [Description("Search text for find and roots; every word must match")]
    public string? Name { get; set; }

    [CommandOption("--tier <TIER>")]
    [Description("Restrict sinks and roots to bi, etl or sql")]
    public string? Tier { get; set; }

    [CommandOption("--schema <NAME>")]
    [Description("Restrict roots to one schema")]
    public string? Schema { get; set; }

    /// <summary>
    /// This class applies no bounds; 50 is used when the option is omitted.
    /// </summary>
    [CommandOption("--limit <N>")]
    [Description("Maximum list length (default: 50, max: 500; roots: 5000)")]
    [DefaultValue(50)]
    public int Limit { get; set; } = 50;

    [CommandOption("--offset <N>")]
    [Description("Roots to skip before the page starts (default: 0)")]
    [DefaultValue(0)]
    public int Offset { get; set; } = 0;

    /// <summary>
    /// Nullable, so an unset limit can be told apart from an explicit 0.
    /// </summary>
    [CommandOption("--max-downstream <N>")]
    [Description("Sinks with at most this many dependents. Applies only to sinks (default: 0)")]
    public int? MaxDownstream { get; set; }
}
