/*
 * Options for the waves run command. Category-based waves can be switched off, target wave sizes
 * default to 100 and 200, and --prioritize can be repeated to collect glob patterns.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

#nullable enable
namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>Settings for the waves run command.</summary>
public sealed class WavesSettings : CommandSettings
{
    [CommandOption("--no-category-waves")]
    [Description("Disable category-based waves (use pure dependency order)")]
    public bool NoCategoryWaves { get; set; }

    [CommandOption("--min-size <N>")]
    [Description("Minimum target wave size (default: 100)")]
    [DefaultValue(100)]
    public int MinSize { get; set; } = 100;

    [CommandOption("--max-size <N>")]
    [Description("Maximum wave size (default: 200)")]
    [DefaultValue(200)]
    public int MaxSize { get; set; } = 200;

    /// <summary>
    /// Starts as an empty array, so with no --prioritize the list is empty, not null.
    /// </summary>
    [CommandOption("--prioritize <PATTERN>")]
    [Description("Glob patterns for user-prioritized objects (repeatable)")]
    public string[] PrioritizePatterns { get; set; } = [];
}
