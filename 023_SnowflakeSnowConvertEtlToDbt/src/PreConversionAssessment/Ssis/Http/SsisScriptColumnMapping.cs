namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>A source column name, as written, mapped to a destination column name.</summary>
public sealed record SsisScriptColumnMapping(string? Source, string? Destination, bool InLoop);
