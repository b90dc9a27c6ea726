// Not in the first commit: written from its callers (EtlTestSeedEmitter, IEtlSeedPlatform and the
// Informatica/SSIS platforms, EtlDbtProjectShapeResolver, ConvertedManifestReader).
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Etl.Targets;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;

/// <summary>
/// What a platform adapter sees of the unit being seeded. The root task name is resolved on first
/// use only, since resolving it reads the orchestration SQL.
/// </summary>
internal sealed class EtlSeedUnitContext
{
    private readonly Lazy<string?> rootTaskName;

    public EtlSeedUnitContext(Func<string?> resolveRootTaskName) => rootTaskName = new(resolveRootTaskName);

    public required CodeUnit Unit { get; init; }

    /// <summary>The source file's stem (or the unit ID), which names the seeded file.</summary>
    public string? BaseName { get; init; }

    public string? SourceFilePath { get; init; }

    /// <summary>The unit's parts after the platform's part mapping.</summary>
    public IReadOnlyList<Parts> AllParts { get; init; } = [];

    /// <summary>Whether the routable parts hold a Snowflake task DAG.</summary>
    public bool HasTaskDag { get; init; }

    public DbtProjectShape? DbtShape { get; init; }

    /// <summary>The orchestrator target the run was asked for (<c>--etl-target</c>).</summary>
    public required IEtlSeedTarget OutOfBandTarget { get; init; }

    public required EtlSeedTestConfig TestConfig { get; init; }

    /// <summary>The <c>execution.source</c> block of the file already on disk (with --append), or null.</summary>
    public Dictionary<object, object>? ExistingSource { get; init; }

    /// <summary>The root task of the unit's task DAG, or null when none can be resolved.</summary>
    public string? ResolveRootTaskName() => rootTaskName.Value;

    /// <summary>The log context naming this unit.</summary>
    public Dictionary<string, object> LogContext() => LogContextFor(Unit);

    /// <summary>The log context naming <paramref name="unit"/>: its ID and source path.</summary>
    public static Dictionary<string, object> LogContextFor(CodeUnit unit) => new()
    {
        ["unitId"] = unit.Id ?? string.Empty,
        ["sourcePath"] = unit.Files?.Source?.Path ?? string.Empty,
    };
}

/// <summary>
/// The project's <c>.scai/settings/test_config.yaml</c> as read at the top of the run (null
/// document when absent or unreadable).
/// </summary>
internal sealed record EtlSeedTestConfig(string Path, Dictionary<object, object>? Document)
{
    public bool HasSection(string name) => Document?.ContainsKey(name) == true;

    public object? Section(string name) => Document?.GetValueOrDefault(name);
}
