using System.ComponentModel;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Cli.Commands;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Settings for the <c>assessment waves coverage</c> command.
/// </summary>
public sealed class WavesCoverageSettings : CommandSettings
{
    /// <summary>
    /// Active use-case draft to measure. Null reads the workspace default, which
    /// is absent until a draft is written there.
    /// </summary>
    [CommandOption("--use-cases <FILE>")]
    [Description("Draft to measure (default: artifacts/assessment/waves/business-use-cases.json when it exists)")]
    public string? UseCases { get; set; }
}
