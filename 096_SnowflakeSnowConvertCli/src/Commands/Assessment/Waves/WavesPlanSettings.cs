using System.ComponentModel;
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Models.Waves.Planning;
using Snowflake.SnowConvert.Cli.Commands;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Settings for the <c>assessment waves plan</c> command.
/// </summary>
public sealed class WavesPlanSettings : CommandSettings
{
    /// <summary>
    /// Business use case ids to plan as the opening waves, in order.
    /// </summary>
    [CommandOption("--use-case <ID>")]
    [Description("Business use case id to plan as the next wave (repeatable, in order)")]
    public string[] UseCaseIds { get; set; } = [];

    /// <summary>
    /// Code unit ids to plan as their own waves after the use cases, in order.
    /// </summary>
    [CommandOption("--object <ID>")]
    [Description("Code unit id to plan as its own wave after the use cases (repeatable)")]
    public string[] ObjectIds { get; set; } = [];

    /// <summary>
    /// Most objects outside a use case that one pending wave holds.
    /// </summary>
    [CommandOption("--wave-size <N>")]
    [Description("Most objects outside a use case that one pending wave holds (default: 100)")]
    [DefaultValue(100)]
    public int WaveSize { get; set; } = 100;
}
