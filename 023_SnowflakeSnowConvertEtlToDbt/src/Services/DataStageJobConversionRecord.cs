/*
 * Conversion result for one job: its target, job-level issues, and per-stage records keyed by
 * stage id.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public sealed record DataStageJobConversionRecord(
    TargetFormat TargetFormat,
    string TargetPath,
    IReadOnlyList<DataStageIssue> Issues,
    IReadOnlyDictionary<string, DataStageStageConversionRecord> Stages);
