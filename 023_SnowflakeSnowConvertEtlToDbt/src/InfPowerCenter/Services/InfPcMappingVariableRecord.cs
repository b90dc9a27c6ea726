namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Represents a PowerCenter mapping variable with the attributes needed by
/// post-parse migration consumers.
/// </summary>
public sealed record InfPcMappingVariableRecord(
    string Name,
    string UserDefined,
    string DefaultValue,
    string DataType,
    string IsExpressionVariable,
    string IsParam,
    string AggFunction,
    int Precision = 0,
    int Scale = 0);
