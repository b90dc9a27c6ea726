using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// A pass column whose key value selects a specific destination column.
/// </summary>
public sealed record SsisUnpivotColumnMapping(string DestinationColumnName, Column SourceColumn);

/// <summary>
/// A set of pass-column mappings generated for one source key value.
/// </summary>
public sealed record SsisUnpivotKeyGroup(string KeyValue, IReadOnlyList<SsisUnpivotColumnMapping> ColumnMappings);

/// <summary>
/// Complete shaping plan for an SSIS Unpivot transformation.
/// </summary>
public sealed record SsisUnpivotPlan(
    IReadOnlyList<Column> OutputColumns,
    string KeyValueColumnName,
    IReadOnlyList<string> DestinationColumnNames,
    IReadOnlyList<SsisUnpivotKeyGroup> KeyGroups,
    bool UseNativeUnpivot,
    bool HasValidConfiguration);
