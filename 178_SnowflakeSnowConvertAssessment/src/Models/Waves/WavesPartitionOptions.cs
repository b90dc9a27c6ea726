namespace Snowflake.SnowConvert.Assessment.Models.Waves;

/// <summary>
/// User-tunable options that drive the proposed-wave partitioner
/// <see cref="Engine.SemanticWaveDiscoverer"/> and the per-wave gravity-band
/// subdivision (<see cref="Engine.SubDefinitionPartitioner"/>).
/// All sizes are per visible member (root + transitive, excluding virtual
/// edges), per <see cref="Engine.WavePartitionClosure"/>.
/// </summary>
public sealed record WavesPartitionOptions
{
    /// <summary>
    /// Default lower bound on a candidate wave's visible-member count. Residual
    /// fragments smaller than this get force-merged into a same-domain
    /// neighbour wave (Balance Pass A — Tiny Wave merge).
    /// </summary>
    public const int DefaultMinSize = 100;

    /// <summary>
    /// Default upper bound on a candidate wave's visible-member count. Bundles
    /// larger than this are split into gravity-band sub-bundles and domain-split
    /// chunks (Balance Pass B).
    /// </summary>
    public const int DefaultMaxSize = 200;

    /// <summary>
    /// Minimum acceptable wave size in visible-closure members. Waves the
    /// partitioner would otherwise leave below this threshold are merged with
    /// a same-domain neighbour. Default: <see cref="DefaultMinSize"/>.
    /// </summary>
    public int MinSize { get; init; } = DefaultMinSize;

    /// <summary>
    /// Maximum visible-closure size for a single wave. Bundles bigger than this
    /// are subdivided via gravity bands / domain splits. Default:
    /// <see cref="DefaultMaxSize"/>.
    /// </summary>
    public int MaxSize { get; init; } = DefaultMaxSize;

    /// <summary>
    /// Optional user-supplied glob patterns (matched as substring of the
    /// definition's fully-qualified name) that push matching defs to the
    /// first candidate wave regardless of the size heuristic. Empty by
    /// default.
    /// </summary>
    public IReadOnlyList<string> PrioritizePatterns { get; init; } = [];

    /// <summary>
    /// When true, every <see cref="Models.BusinessUseCase"/> gets a dedicated
    /// Category Wave that contains exactly its Confirmed members — independent
    /// of the ADD/DROP/MODIFY transition membership of that Use Case. The
    /// transition framework in <see cref="Engine.CategoryWavesReclassifier"/>
    /// continues to run on top of the per-Use-Case waves; per-UC waves and
    /// transition waves co-exist as peer branches of the main code flow.
    /// Defaults to <c>true</c> — every detected BusinessUseCase gets its own
    /// wave unconditionally. Set to <c>false</c> to disable the per-UC wave
    /// branch and let only definitions touched by an ADD / DROP / MODIFY
    /// transition form a UC wave.
    /// </summary>
    public bool CategoryWavesEnabled { get; init; } = true;
}
