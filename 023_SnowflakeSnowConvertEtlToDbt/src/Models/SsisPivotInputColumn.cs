namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// One input column declared on a Pivot's input, with its declared
/// name, usage, data type, precision and scale.
/// </summary>
public sealed record SsisPivotInputColumn(
    string Name,
    int Usage,
    string DataType,
    int Precision,
    int Scale);
