using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Settings for <c>scai assessment waves anchors</c>.
/// </summary>
public sealed class WavesAnchorsSettings : CommandSettings
{}
