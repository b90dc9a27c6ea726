using System.Collections.Generic;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Models the ETL comparison config: the engine-wide host keys (<c>package</c>, <c>platform</c>),
/// the execution boundaries and the per-table comparison.
/// </summary>
internal sealed class EtlTestConfigV2
{
    /// <summary>
    /// A dbt target with neither project_dir nor task_name, or a Snowflake task target without
    /// task_name, omits the task name; any other or absent target does not.
    /// </summary>
    [YamlIgnore] public bool OmitsTaskName =>
        Execution?.Target switch
        {
            EtlTargetV2 { ProjectDir: null, TaskName: null } => true,
            SnowflakeTaskTarget { TaskName: null } => true,
            _ => false,
        };

    [YamlMember(Alias = "package")] public string? Package { get; set; }
    [YamlMember(Alias = "platform")] public string? Platform { get; set; }
    [YamlMember(Alias = "execution")] public EtlExecutionV2? Execution { get; set; }
    [YamlMember(Alias = "comparison")] public EtlComparisonV2? Comparison { get; set; }
}

internal sealed class EtlExecutionV2
{
    /// <summary>
    /// Left untyped so the source node can deserialize into whichever concrete source shape the
    /// config names.
    /// </summary>
    [YamlMember(Alias = "source")] public object? Source { get; set; }
    /// <summary>
    /// Untyped for the same reason; OmitsTaskName only recognises the dbt and Snowflake task
    /// shapes.
    /// </summary>
    [YamlMember(Alias = "target")] public object? Target { get; set; }
}

/// <summary>
/// YAML model for the dbt/Snowflake target node.
/// </summary>
internal sealed class EtlTargetV2 : IEtlTarget
{
    [YamlMember(Alias = "project_dir")] public string? ProjectDir { get; set; }
    [YamlMember(Alias = "select")] public string? Select { get; set; }
    [YamlMember(Alias = "profile")] public string? Profile { get; set; }
    [YamlMember(Alias = "full_refresh")] public bool? FullRefresh { get; set; }
    [YamlMember(Alias = "schema")] public string? Schema { get; set; }
    [YamlMember(Alias = "task_name")] public string? TaskName { get; set; }

    /// <summary>
    /// Nullable so that leaving the key out is distinguishable from an explicit zero.
    /// </summary>
    [YamlMember(Alias = "timeout_seconds")] public int? TimeoutSeconds { get; set; }
    [YamlMember(Alias = "poll_interval_seconds")] public int? PollIntervalSeconds { get; set; }
}

/// <summary>
/// Comparison model: the sink and one entry per validated source-to-destination table.
/// </summary>
internal sealed class EtlComparisonV2
{
    [YamlMember(Alias = "sink")] public string? Sink { get; set; }
    [YamlMember(Alias = "tables")] public List<EtlTableEntryV2>? Tables { get; set; }
}

/// <summary>
/// One validated relationship. Source and target carry their own identity, join keys and
/// declared column set.
/// </summary>
internal sealed class EtlTableEntryV2
{
    [YamlMember(Alias = "source")] public string? Source { get; set; }
    [YamlMember(Alias = "target")] public string? Target { get; set; }
    [YamlMember(Alias = "index_columns")] public List<string>? IndexColumns { get; set; }
    /// <summary>
    /// Key columns on the destination side, listed separately from the source keys in
    /// index_columns.
    /// </summary>
    [YamlMember(Alias = "target_index_columns")] public List<string>? TargetIndexColumns { get; set; }
    // Source column -> destination column name.
    [YamlMember(Alias = "column_mappings")] public Dictionary<string, string>? ColumnMappings { get; set; }
    [YamlMember(Alias = "source_columns")] public EtlColumnSelectionV2? SourceColumns { get; set; }
    [YamlMember(Alias = "target_columns")] public EtlColumnSelectionV2? TargetColumns { get; set; }

    /// <summary>
    /// Read as free text; no allowed values are enforced here.
    /// </summary>
    [YamlMember(Alias = "target_prestate")]
    public string? TargetPrestate { get; set; }
}

/// <summary>
/// Column-selection stanza: a <c>mode</c> (<c>include</c> or, by default, <c>exclude</c>)
/// and the named columns it applies to.
/// </summary>
internal sealed class EtlColumnSelectionV2
{
    /// <summary>
    /// Defaults to exclude, so a stanza naming no mode removes the listed columns instead of
    /// keeping only them.
    /// </summary>
    [YamlMember(Alias = "mode")] public string Mode { get; init; } = "exclude";
    /// <summary>
    /// Defaults to empty, so an exclude stanza with no list keeps every column.
    /// </summary>
    [YamlMember(Alias = "list")] public List<string> List { get; init; } = new();
}
