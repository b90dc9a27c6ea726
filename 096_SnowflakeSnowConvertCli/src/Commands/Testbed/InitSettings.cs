/*
 * Options for merging registry objects into existing testbed state: a WHERE selection, and an
 * --allow-empty flag that lets a scoped selection matching nothing still succeed.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Testbed;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using Spectre.Console.Cli;

[ExcludeFromCodeCoverage]
public sealed class InitSettings : CommandSettings
{
    [CommandOption("--where <WHERE>")]
    [Description("SQL-like WHERE clause selecting Code Unit Registry objects to merge into existing testbed state (e.g. \"id = '...'\" or \"source.name = 'ORDERS'\").")]
    public string? Where { get; set; }

    /// <summary>
    /// Defaults to false. A caller that expects a workload with no matching objects must set it
    /// explicitly.
    /// </summary>
    [CommandOption("--allow-empty")]
    [Description("Allow a scoped --where selection with no matching registry objects and preserve or create empty state. Used by incremental orchestration when a workload has no non-table coupling objects.")]
    [DefaultValue(false)]
    public bool AllowEmpty { get; set; }
}
