using System.ComponentModel;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;
using Snowflake.SnowConvert.Cli.Commands;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Settings for the <c>assessment waves cluster</c> command.
/// </summary>
public sealed class WavesClusterSettings : CommandSettings
{
    /// <summary>
    /// Draft whose use cases are honored when measuring what they already cover.
    /// </summary>
    [CommandOption("--use-cases <FILE>")]
    [Description("Use cases already written; only the roots their waves miss are binned")]
    public string? UseCases { get; set; }

    /// <summary>
    /// Roots per bin. Raised when the roots do not fit otherwise.
    /// </summary>
    [CommandOption("--max-roots <N>")]
    [Description("Roots per bin; raised when the roots do not fit otherwise (default: 550, max: 2050)")]
    [DefaultValue(550)]
    public int MaxRoots { get; set; } = 550;

    /// <summary>
    /// Bins to propose, counting the draft's use cases.
    /// </summary>
    [CommandOption("--max-cases <N>")]
    [Description("Bins to propose, counting the draft's use cases (default: 100, max: 100)")]
    [DefaultValue(100)]
    public int MaxCases { get; set; } = 100;
}
