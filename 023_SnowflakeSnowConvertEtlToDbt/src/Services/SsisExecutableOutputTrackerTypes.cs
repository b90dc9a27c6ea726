using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// What the conversion emitted for one executable of an SSIS package.
/// </summary>
public sealed record SsisExecutableConversionRecord(
    TargetFormat TargetFormat,
    string TargetPath,
    string ModelName,
    IReadOnlyList<SsisExecutableIssue> Issues,
    string? TargetObjectType = null);

/// <summary>
/// A summarized conversion issue raised while converting a task or its
/// control-flow context.
/// </summary>
public sealed record SsisExecutableIssue(string Code, string Severity, int Count);
