using System.ComponentModel;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Settings for <c>assessment waves query</c>: the operation and the filters it
/// accepts. Every filter combines with AND.
/// </summary>
public sealed class WavesQuerySettings : CommandSettings
{
    /// <summary>The question, one of <see cref="WavesQueryOperations.Names"/>.</summary>
    [CommandOption("--op <OPERATION>")]
    [Description("subgraph | search | upstream | downstream | impact | tier | plan | pending | resume | recommend")]
    public string Operation { get; set; } = default!;

    /// <summary>Object ids for <c>subgraph</c>.</summary>
    [CommandOption("--id <ID>")]
    [Description("Object id for subgraph (repeatable)")]
    public string[] Ids { get; set; } = [];

    /// <summary>File with one object id per line for <c>subgraph</c>.</summary>
    [CommandOption("--ids-file <FILE>")]
    [Description("File with one object id per line for subgraph (# comments allowed)")]
    public string? IdsFile { get; set; }

    /// <summary>Symbol-name substring for <c>search</c>.</summary>
    [CommandOption("--name <TEXT>")]
    [Description("Symbol-name substring for search (case-insensitive)")]
    public string? Name { get; set; }

    /// <summary>Object-type filter: stored-procedure, function, view, trigger.</summary>
    [CommandOption("--tier <TYPE>")]
    [Description("Object type: stored-procedure | function | view | trigger")]
    public string? Tier { get; set; }

    /// <summary>Schema filter.</summary>
    [CommandOption("--schema <NAME>")]
    [Description("Schema (database excluded)")]
    public string? Schema { get; set; }

    /// <summary>Downstream cap for <c>upstream</c>/<c>downstream</c>.</summary>
    [CommandOption("--max-downstream <N>")]
    [Description("Max reachable objects for upstream/downstream (default: 50)")]
    public int MaxDownstream { get; set; } = 50;

    /// <summary>Page size for the list operations.</summary>
    [CommandOption("--limit <N>")]
    [Description("Page size for the list operations (default: 100)")]
    public int Limit { get; set; } = 100;

    /// <summary>Page offset for the list operations.</summary>
    [CommandOption("--offset <N>")]
    [Description("Page offset for the list operations, in pages of the limit (default: 0)")]
    public int Offset { get; set; } = 0;
}
