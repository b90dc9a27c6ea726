namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// Identifies a predecessor and separates its source text from its canonical key.
/// </summary>
internal readonly record struct SsisTaskReference(string Text, string Key);
