using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// Kind=composite-shared-key (spec 01_spec_drop_guards.md misc rule 4): a
/// multi-column shared-key group. The singleton SharedKeyGroup cannot
/// represent these drops (the producer's candidateCol branch skipped
/// composite keys), so the DDL checker's MS.4 setUp self-guard rejected
/// every composite case with an unhandled NotImplementedError. The group
/// anchors on the drop site: the LAST child FK (constraint declaration
/// order) whose local column set equals ChildColumns. The other child is
/// NOT required to be dropped.
/// Surviving-member promises mirror the singleton: each member's
/// show_create_contains is removed; a parent_column_remains probe is added
/// unless SplitHalves omits it (parent UK still holds a member — none of
/// these fixtures do, but the flag mirrors the singleton). The composite
/// kind has no nonTargetMayRemain analog: non-target FKs on their own
/// column sets may or may not then be recorded, and the generator's
/// setUp/teardown caveat admits both.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record CompositeSharedKeyGroup
{
    /// <summary>
    /// Key indices fix the MessagePack array position of each member, so renumbering or reusing an
    /// index breaks reading previously serialized state.
    /// </summary>
    [Key(0)]
    public required string ConstraintName { get; init; }

    [Key(1)]
    public string ChildTable { get; init; } = string.Empty;

    /// <summary>
    /// Order is kept and must line up with ParentColumns; the drop site is the last child FK whose
    /// local column set equals this list.
    /// </summary>
    [Key(2)]
    public IReadOnlyList<string> ChildColumns { get; init; } = [];

    [Key(3)]
    public string ParentTable { get; init; } = string.Empty;

    /// <summary>
    /// Defaults to empty rather than null, so readers can iterate without a null check when the key
    /// is absent.
    /// </summary>
    [Key(4)]
    public IReadOnlyList<string> ParentColumns { get; init; } = [];
}
