using Spectre.Console.Cli;

#nullable enable
namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>Settings for the waves use-cases command.</summary>
public sealed class WavesUseCasesSettings : CommandSettings
{
}
