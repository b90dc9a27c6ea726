using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Tunables for the replay-index transition machinery, parsed from <c>config:</c> in seed YAML.
/// All fields have defaults matching the previously hardcoded values so existing seed files
/// without a config block behave identically.
/// </summary>
internal class ReplayConfiguration
{
    /// <summary>
    /// When <c>true</c>, the Phase 3 diff UNIONs a <c>$src_snapshot_diff</c> CTE into every
    /// X-gated <c>SELECT * FROM T</c> probe, close to <c>T</c>'s owning scope - a rename
    /// retarget for a straight alias, a second predicate CTE for a compound alias (see
    /// <see cref="DataTransitionScriptBuilder.ServerSideDiffSource"/>) - so a server-side
    /// set-difference between the source and target versions of X-gated tables is still
    /// emitted at every replay step. Off by default: the entire change is additive and
    /// guarded, and the pre-source-diff behaviour is unchanged until a seed explicitly opts
    /// in. The two non-additive false-miss shapes (a comma-join over an X-gated table, a
    /// named WINDOW over one) abort test synthesis regardless of this flag - see
    /// <see cref="XGatedSourceWindowGuard"/> and <see cref="CommaJoinSourceDiffGuard"/>.
    /// </summary>
    [YamlMember(Alias = "source_server_side_diff")]
    public bool SourceServerSideDiff { get; set; }

    /// <summary>
    /// Tables with row count at or below this threshold receive 2-3 boundary transitions
    /// (insert + update per step). Default 100,000.
    /// </summary>
    [YamlMember(Alias = "small_table_threshold")]
    public int SmallTableThreshold { get; set; } = 100_000;

    /// <summary>
    /// Tables with row count at or above this threshold receive mutations only on the
    /// step where SCAI changes the reconciler (single boundary transition). Tables between
    /// the two thresholds also limit mutations to that same boundary step. Default 10,000,000.
    /// </summary>
    [YamlMember(Alias = "large_table_threshold")]
    public int LargeTableThreshold { get; set; } = 10_000_000;
}
