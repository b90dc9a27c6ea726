using MessagePack;
using Snowflake.SnowConvert.Testbed.Generation;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// One key universe: the classes of endpoint columns related by committed equality edges, the
/// tables drawing from them, and whether those tables must each draw distinct rows.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record KeyUniverseState
{
    /// <summary>The universe id, stable within one state.</summary>
    [Key(0)]
    public string Id { get; init; } = string.Empty;

    /// <summary>The key classes, in slot order.</summary>
    [Key(1)]
    public IReadOnlyList<KeyUniverseClassState> Classes { get; init; } = Array.Empty<KeyUniverseClassState>();

    /// <summary>The dynamic tables drawing from this universe.</summary>
    [Key(2)]
    public IReadOnlyList<KeyUniverseMemberState> Members { get; init; } = Array.Empty<KeyUniverseMemberState>();

    /// <summary>Whether every member must receive distinct rows (a member requires exact coverage).</summary>
    [Key(3)]
    public bool RequiresDistinctRows { get; init; }
}

/// <summary>
/// Contract-valid values available to every parent category of one key family.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record KeyUniverseClassState
{
    /// <summary>The dynamic type or class name.</summary>
    [Key(0)]
    public string Name { get; init; } = string.Empty;

    /// <summary>The value kind.</summary>
    [Key(1)]
    public ValueKind Kind { get; init; } = ValueKind.String;

    /// <summary>The maximum string length, when <see cref="Kind"/> is a string kind.</summary>
    [Key(2)]
    public int? MaxLength { get; init; }

    /// <summary>Inclusive lower bound, when <see cref="Kind"/> is an integer kind.</summary>
    [Key(3)]
    public long? IntegerLow { get; init; }

    /// <summary>Inclusive upper bound, when <see cref="Kind"/> is an integer kind.</summary>
    [Key(4)]
    public long? IntegerHigh { get; init; }

    /// <summary>Enum constant names, when <see cref="Kind"/> is an enum kind.</summary>
    [Key(5)]
    public IReadOnlyList<string>? Enum { get; init; }

    /// <summary>Contract-valid literal values.</summary>
    [Key(6)]
    public IReadOnlyList<string>? Literals { get; init; }

    /// <summary>Contract-invalid literal values.</summary>
    [Key(7)]
    public IReadOnlyList<string>? Excluded { get; init; }
}

/// <summary>
/// Parent categories for one dynamic table.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record KeyUniverseMemberState
{
    /// <summary>The dynamic table name.</summary>
    [Key(0)]
    public string Table { get; init; } = string.Empty;

    /// <summary>Parent category groups.</summary>
    [Key(1)]
    public IReadOnlyList<KeyUniverseDrawGroupState> DrawGroups { get; init; } = Array.Empty<KeyUniverseDrawGroupState>();

    /// <summary>Whether every parent row must receive one assignment.</summary>
    [Key(2)]
    public bool RequiresExactCoverage { get; init; }
}

/// <summary>
/// Parent categories drawn together.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record KeyUniverseDrawGroupState
{
    /// <summary>Child columns in this draw group. Usually one; composite keys have multiple.</summary>
    [Key(0)]
    public IReadOnlyList<string> ChildColumns { get; init; } = Array.Empty<string>();

    /// <summary>Child class names.</summary>
    [Key(1)]
    public IReadOnlyList<string> ClassNames { get; init; } = Array.Empty<string>();
}

/// <summary>
/// Why a key class was included in the universe.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record KeyUsageState
{
    /// <summary>The table containing the key.</summary>
    [Key(0)]
    public string Table { get; init; } = string.Empty;

    /// <summary>The columns in the relationship.</summary>
    [Key(1)]
    public IReadOnlyList<string> Columns { get; init; } = Array.Empty<string>();

    /// <summary>The reason the key was included.</summary>
    [Key(2)]
    public string Kind { get; init; } = string.Empty;
}

/// <summary>
/// One dynamic LIKE pattern.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record LikePatternState
{
    /// <summary>Pattern tokens after escape parsing.</summary>
    [Key(0)]
    public IReadOnlyList<LikePatternTokenState> Tokens { get; init; }

    /// <summary>Whether matching is case-insensitive.</summary>
    [Key(1)]
    public bool CaseInsensitive { get; init; }
}

/// <summary>
/// One parsed LIKE token.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record LikePatternTokenState
{
    /// <summary>The token kind.</summary>
    [Key(0)]
    public string Kind { get; init; }

    /// <summary>Literal text, when applicable.</summary>
    [Key(1)]
    public string? Text { get; init; }

    /// <summary>Character-set body for a character range.</summary>
    [Key(2)]
    public string? Set { get; init; }

    /// <summary>Whether a character range is negated.</summary>
    [Key(3)]
    public bool? Negated { get; init; }
}

/// <summary>
/// MERGE key-correlation facts for one UPDATE/DELETE equality predicate.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record MergeKeyCorrelationState
{
    /// <summary>The UPDATE/DELETE target table.</summary>
    [Key(0)]
    public string TargetTable { get; init; } = string.Empty;

    /// <summary>Child key columns.</summary>
    [Key(1)]
    public IReadOnlyList<string> ChildColumns { get; init; } = Array.Empty<string>();

    /// <summary>Parent key columns.</summary>
    [Key(2)]
    public IReadOnlyList<string> ParentColumns { get; init; } = Array.Empty<string>();

    /// <summary>The match fraction.</summary>
    [Key(3)]
    public double MatchFraction { get; init; }
}
