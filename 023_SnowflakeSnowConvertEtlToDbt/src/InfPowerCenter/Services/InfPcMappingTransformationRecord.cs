namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Represents an inlined mapping transformation exposed to follow-up migration consumers.
/// </summary>
public sealed record InfPcMappingTransformationRecord(
    string Name,
    string TransformationType,
    IReadOnlyDictionary<string, string> TableAttributes);
