using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Settings for <c>scai assessment waves catalog</c>.
/// </summary>
public sealed class WavesCatalogSettings : CommandSettings
{}
