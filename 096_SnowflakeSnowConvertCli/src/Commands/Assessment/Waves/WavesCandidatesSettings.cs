/*
 * Declares the two numeric options of the candidates command and their defaults.
 */
using System.ComponentModel;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Settings for <c>scai assessment waves candidates</c>.
/// </summary>
public sealed class WavesCandidatesSettings : CommandSettings
{
    [CommandOption("--max-downstream <N>")]
    [Description("A seed may have at most this many dependents (default: 0)")]
    [DefaultValue(0)]
    public int MaxDownstream { get; set; }

    /// <summary>
    /// The initializer matches DefaultValue, so a settings object built without parsing also limits
    /// to 30.
    /// </summary>
    [CommandOption("--limit <N>")]
    [Description("Maximum candidates to propose (default: 30, max: 500)")]
    [DefaultValue(30)]
    public int Limit { get; set; } = 30;
}
