using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// The structured parse result for a DataStage Join stage: equijoin keys
/// across the input links, a join type and a projected output column list.
/// </summary>
public class DsxJoinTransformation : Transformation
{
    /// <summary>
    /// Set by the parser; defaults to the enum's zero value when never assigned.
    /// </summary>
    public JoinType JoinType { get; set; }

    /// <summary>
    /// Builds a new array instead of mutating the list, because the link records are immutable and
    /// the property may expose a shared array.
    /// </summary>
    public override void RemapUpstreamReference(string oldUpstreamId, string newUpstreamId)
    {
        InputLinks = InputLinks
            .Select(link => RemapLink(link, oldUpstreamId, newUpstreamId))
            .ToArray();
    }

    /// <summary>
    /// Comparison is ordinal and case-sensitive; every link with the old id is rewritten, so two
    /// links to the same upstream both move. LinkName and Deduplicate are kept, and
    /// ProjectedColumns still match on link name, so they need no remapping.
    /// </summary>
    private static DsxJoinInputLink RemapLink(DsxJoinInputLink link, string oldUpstreamId, string newUpstreamId) =>
        string.Equals(link.UpstreamStageId, oldUpstreamId, StringComparison.Ordinal)
            ? link with { UpstreamStageId = newUpstreamId }
            : link;

    /// <summary>
    /// The incoming links, in positional order (first LEFT, second RIGHT);
    /// <see cref="DsxJoinInputLink.UpstreamStageId"/> is the graph node the
    /// link resolves to.
    /// </summary>
    public IReadOnlyList<DsxJoinInputLink> InputLinks { get; set; } = Array.Empty<DsxJoinInputLink>();

    /// <summary>
    /// The equijoin keys, in output-column order.
    /// </summary>
    public IReadOnlyList<DsxJoinKeyPredicate> JoinKeys { get; set; } = Array.Empty<DsxJoinKeyPredicate>();

    /// <summary>
    /// One entry per output column in declared order, with the input link and
    /// source column it reads from.
    /// </summary>
    public IReadOnlyList<DsxJoinProjectedColumn> ProjectedColumns { get; set; } = Array.Empty<DsxJoinProjectedColumn>();

    /// <summary>
    /// The collation sequence name; empty when none applies.
    /// </summary>
    public string CollationSequence { get; set; } = string.Empty;
}

/// <summary>
/// One incoming link of the Join: its link name, the upstream stage it
/// resolves to, and whether its rows are deduplicated.
/// </summary>
public sealed record DsxJoinInputLink(string LinkName, string UpstreamStageId, bool Deduplicate);

/// <summary>
/// One equijoin key: the column name equal on both inputs, and whether the
/// comparison is caseless and null-safe.
/// </summary>
public sealed record DsxJoinKeyPredicate(string ColumnName, bool Caseless, bool NullSafe);

/// <summary>
/// One output column's provenance.
/// </summary>
/// <param name="Name">The output column name.</param>
/// <param name="SourceLinkName">
/// The incoming link it reads from.
/// </param>
/// <param name="SourceColumnName">
/// The source column name read off that input.
/// </param>
public sealed record DsxJoinProjectedColumn(string Name, string SourceLinkName, string SourceColumnName);
