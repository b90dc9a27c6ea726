using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>Settings for the etl pending command.</summary>
public sealed class EtlPendingSettings : EtlTrackingSettings;
