namespace Snowflake.SnowConvert.Assessment.Services.ConversionIssues;

/// <summary>
/// One issue marker found in converted text, with its 1-based line.
/// </summary>
public sealed record MarkerHit(string Code, string Description, int Line);
