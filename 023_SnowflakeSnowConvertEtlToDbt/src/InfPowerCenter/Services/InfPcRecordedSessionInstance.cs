/*
 * Immutable snapshot of one transformation instance: name, type, projected attributes and optional
 * flat-file settings.
 */
using System.Collections.Generic;
#nullable enable

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

public sealed record InfPcRecordedSessionInstance(
    string? SInstanceName,
    string? TransformationType,
    IReadOnlyDictionary<string, string?> Attributes,
    InfPcRecordedFlatFile? FlatFile = null);
