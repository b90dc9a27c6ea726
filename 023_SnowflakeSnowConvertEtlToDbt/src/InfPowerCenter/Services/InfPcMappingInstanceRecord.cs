/*
 * Immutable snapshot of one mapping instance, holding its type, table attributes and resolved
 * table names.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// As a positional record, two instances with equal member values compare equal.
/// </summary>
public sealed record InfPcMappingInstanceRecord(
    string InstanceName,
    string Type,
    string TransformationType,
    string TransformationName,
    IReadOnlyList<string> AssociatedSourceInstanceNames,
    IReadOnlyDictionary<string, string> TableAttributes,
    string ResolvedOwnerName,
    string ResolvedSourceTableName,
    string ResolvedTargetTableName,
    string ResolvedLookupTableName,
    bool IsFlatFileSource,
    string FlatFileSourceName);
