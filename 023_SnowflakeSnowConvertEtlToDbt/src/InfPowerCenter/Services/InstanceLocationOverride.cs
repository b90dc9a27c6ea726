namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>Effective location override of a mapping instance.</summary>
public sealed record InstanceLocationOverride(
    string InstanceName,
    InstanceLocationKind Kind,
    string? GroupName,
    string? TableName,
    string DbVarKey,
    string SchemaVarKey,
    string TableVarKey,
    string DbDefault,
    string SchemaDefault,
    string TableDefault,
    bool HasConnectionOverride,
    string? ConnectionDisplay,
    bool HasExplicitOverride);
