namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Derived dataset model name and, for reference-only paths, the parameter token name.
/// </summary>
public record DsxDataSetName(string Name, string? ParameterName);
