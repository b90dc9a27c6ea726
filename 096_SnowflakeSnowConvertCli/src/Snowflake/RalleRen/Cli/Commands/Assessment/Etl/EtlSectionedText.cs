namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Etl;

/// <summary>
/// Output adapter for etl commands whose stdout is sectioned human-readable text.
/// </summary>
public sealed record EtlSectionedText(string Text);
