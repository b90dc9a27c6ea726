/*
 * Immutable records for one converted executable (target format, path, model name, issues,
 * optional object type) and for one issue with its severity and count.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public sealed record InfPcExecutableConversionRecord(
    CodeUnitRegistry.TargetFormat TargetFormat,
    string TargetPath,
    string ModelName,
    IReadOnlyList<InfPcExecutableIssue> Issues,
    string TargetObjectType = null);

public sealed record InfPcExecutableIssue(
    string Code,
    string Severity,
    int Count);
