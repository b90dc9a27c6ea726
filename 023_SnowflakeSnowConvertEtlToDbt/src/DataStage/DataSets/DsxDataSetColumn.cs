namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Column description of a dataset.
/// </summary>
public record DsxDataSetColumn(
    string Name,
    string SqlTypeCode,
    int? Precision,
    int? Scale,
    bool IsNullable,
    bool IsPrimaryKey);
