using Spectre.Console.Cli;

namespace Snowflake.RalleRen.Cli.Commands.Assessment.Etl;

/// <summary>Settings for the etl pending command.</summary>
public sealed class EtlPendingSettings : EtlTrackingSettings;
