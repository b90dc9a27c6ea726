// Not in the first commit: written from its callers (EtlTestSeedEmitter, EtlSeedUnitContext,
// InformaticaSeedPlatform, ServiceCollectionExtensions, and 096's TestSeedCommand with its
// --etl-target option: "Orchestrator that seeded ETL units point their target at when the converted
// output does not show their own (default: dbt_cloud)").
namespace Snowflake.SnowConvert.Testing.Seed.Etl.Targets;

/// <summary>
/// An orchestrator a seeded ETL unit's target points at when the converted output shows no target
/// of its own (no dbt project, no task DAG): the converted pipeline is then run as that
/// orchestrator's job.
/// </summary>
internal interface IEtlSeedTarget
{
    /// <summary>The target's name, as given to <c>--etl-target</c>.</summary>
    string Name { get; }

    /// <summary>The target node that runs the job named <paramref name="jobName"/>.</summary>
    IEtlTarget Build(string jobName);

    /// <summary>
    /// The header notes for <paramref name="target"/> under <paramref name="section"/>; none when the
    /// target is not this orchestrator's.
    /// </summary>
    IReadOnlyList<string> HeaderNotes(IEtlTarget? target, string section);
}

/// <summary>The registered seed targets.</summary>
public static class EtlSeedTargets
{
    /// <summary>The target implementations, registered with the container by <c>AddSeedServices</c>.</summary>
    public static IReadOnlyList<Type> Types { get; } = [typeof(DbtCloudSeedTarget)];

    /// <summary>The names of the registered targets.</summary>
    public static IReadOnlyList<string> Names { get; } = [DbtCloudSeedTarget.TargetName];

    /// <summary>
    /// The registered name that <paramref name="name"/> spells (case and '-' for '_' aside), or null
    /// when no target has that name.
    /// </summary>
    public static string? Canonicalize(string name)
    {
        var key = name?.Trim().Replace('-', '_');
        return Names.FirstOrDefault(n => string.Equals(n, key, StringComparison.OrdinalIgnoreCase));
    }
}

/// <summary>A dbt Cloud job, discriminated by <c>type: dbt_cloud_job</c>.</summary>
internal sealed class DbtCloudJobTarget : IEtlTarget
{
    [YamlDotNet.Serialization.YamlMember(Alias = "job")]
    public string? Job { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "timeout_seconds")]
    public int? TimeoutSeconds { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "poll_interval_seconds")]
    public int? PollIntervalSeconds { get; set; }

    [YamlDotNet.Serialization.YamlMember(Alias = "type")]
    public string Type { get; init; } = "dbt_cloud_job";
}

/// <summary>The dbt Cloud target (the default): the converted pipeline runs as a dbt Cloud job.</summary>
internal sealed class DbtCloudSeedTarget : IEtlSeedTarget
{
    internal const string TargetName = "dbt_cloud";

    public string Name => TargetName;

    public IEtlTarget Build(string jobName) => new DbtCloudJobTarget
    {
        Job = jobName,
        TimeoutSeconds = 1800,
        PollIntervalSeconds = 10,
    };

    public IReadOnlyList<string> HeaderNotes(IEtlTarget? target, string section) =>
        target is DbtCloudJobTarget job
            ?
            [
                $"#   {section}.target.type: dbt_cloud_job",
                $"#     Runs the dbt Cloud job '{job.Job}' (named after the source pipeline); set job: to the",
                "#     job's name in dbt Cloud if it differs.",
            ]
            : [];
}
