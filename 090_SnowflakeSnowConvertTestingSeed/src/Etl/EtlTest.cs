// ReSharper disable CollectionNeverUpdated.Global
// ReSharper disable ClassNeverInstantiated.Global

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

// Core dbt/Snowflake execution DTOs.

/// <summary>
/// dbt project execution target, discriminated by <c>type: dbt_project</c>.
/// </summary>
internal sealed class DbtProjectTarget : IEtlTarget
{
    /// <summary>
    /// Each alias maps a snake_case YAML key to its property. Nullable members stay null when the
    /// key is absent, so an unset value can be told apart from an explicit one.
    /// </summary>
    [YamlDotNet.Serialization.YamlMember(Alias = "project_dir")]
    public string? ProjectDir { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "select")]
    public string? Select { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "profile")]
    public string? Profile { get; set; }

    /// <summary>
    /// This is nullable so that an omitted full_refresh stays distinct from false.
    /// </summary>
    [YamlDotNet.Serialization.YamlMember(Alias = "full_refresh")]
    public bool? FullRefresh { get; set; }

    /// <summary>
    /// The type defaults to dbt_project. It is init-only, so only construction or deserialization
    /// sets it.
    /// </summary>
    [YamlDotNet.Serialization.YamlMember(Alias = "type")]
    public string Type { get; init; } = "dbt_project";

    /// <summary>
    /// Per-run dbt invocation budget.
    /// </summary>
    [YamlDotNet.Serialization.YamlMember(Alias = "timeout_seconds")]
    public int? TimeoutSeconds { get; set; }
}

/// <summary>
/// External command source, discriminated by <c>type: external_command</c>.
/// </summary>
internal sealed class ExternalCommandSource : IEtlSource
{
    /// <summary>
    /// Both durations are nullable, so an absent key leaves them null rather than zero.
    /// </summary>
    [YamlDotNet.Serialization.YamlMember(Alias = "wait_seconds")]
    public int? WaitSeconds { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "timeout_seconds")]
    public int? TimeoutSeconds { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "job")]
    public string? Job { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "type")]
    public string Type { get; init; } = "external_command";
}

/// <summary>
/// Unlike the source, WaitSeconds here is a plain int, so an omitted wait_seconds deserializes to
/// 0.
/// </summary>
internal sealed class ExternalCommandTarget : IEtlTarget
{
    [YamlDotNet.Serialization.YamlMember(Alias = "wait_seconds")]
    public int WaitSeconds { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "type")]
    public string Type { get; init; } = "external_command";
}

/// <summary>
/// EtlTestConfigV2.OmitsTaskName reports true for this target when TaskName is null.
/// </summary>
internal sealed class SnowflakeTaskTarget : IEtlTarget
{
    [YamlDotNet.Serialization.YamlMember(Alias = "task_name")]
    public string? TaskName { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "timeout_seconds")]
    public int? TimeoutSeconds { get; set; }

    /// <summary>
    /// This is nullable with no default here, so an absent poll_interval_seconds stays null.
    /// </summary>
    [YamlDotNet.Serialization.YamlMember(Alias = "poll_interval_seconds")]
    public int? PollIntervalSeconds { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "type")]
    public string Type { get; init; } = "snowflake_task";
}
