namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Mapping-level aggregate record: the repository/folder/mapping identity plus the
/// instances, transformations and variables of the whole mapping.
/// </summary>
public sealed record InfPcMappingRecord(
    string Repository,
    string FolderName,
    string MappingName,
    IReadOnlyList<InfPcMappingInstanceRecord> Instances,
    IReadOnlyList<InfPcMappingTransformationRecord> Transformations,
    IReadOnlyList<InfPcMappingVariableRecord> MappingVariables,
    IReadOnlyList<InfPcSetVariableUsage> SetVariableUsages,
    IReadOnlyList<string> OrderedTargetInstanceNames,
    IReadOnlyList<string> ReferencedBuiltInVariables);
