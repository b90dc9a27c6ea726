namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>
/// JSON output of <c>etl generate</c>: the path of the catalog.
/// </summary>
public sealed record EtlGenerateOutput(string Path);
