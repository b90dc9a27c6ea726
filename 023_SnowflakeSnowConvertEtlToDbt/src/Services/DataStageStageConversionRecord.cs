using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// The outcome of converting a single DataStage stage. Carries the target artifact identity and,
/// for stages that are present but fail to convert, the issues explaining why - which is how a
/// present-but-unconvertible stage is distinguished from a genuinely absent one when the
/// container requests a missing source.
/// </summary>
public sealed record DataStageStageConversionRecord(
    TargetFormat? TargetFormat,
    string TargetPath,
    string TargetObjectType,
    IReadOnlyList<DataStageIssue> Issues,
    string ModelName = null);
