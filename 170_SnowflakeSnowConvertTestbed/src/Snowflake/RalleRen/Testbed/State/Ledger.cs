using MessagePack;
namespace Snowflake.SnowConvert.Testbed.State;
/// <summary>
/// Per-corpus-entry declaration record tracking each parameter's planned usages and observed binds.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ObligationLedgerState
{
    /// <summary>The planned bind sites derived from the declaration.</summary>
    [Key(0)]
    public IReadOnlyList<ObligationKey> Planned { get; init; } = Array.Empty<ObligationKey>();

    /// <summary>The drops applied to the planned list. See <see cref="ObligationDrop"/>.</summary>
    [Key(1)]
    public IReadOnlyList<ObligationDrop> PlanDrops { get; init; } = Array.Empty<ObligationDrop>();

    /// <summary>The listed subset of the planned bind sites.</summary>
    [Key(2)]
    public IReadOnlyList<ObligationKey> Listed { get; init; } = Array.Empty<ObligationKey>();

    /// <summary>The drops applied to the listed list.</summary>
    [Key(3)]
    public IReadOnlyList<ObligationDrop> ListDrops { get; init; } = Array.Empty<ObligationDrop>();

    /// <summary>The drops applied to parameter pins.</summary>
    [Key(4)]
    public IReadOnlyList<ObligationDrop> ParameterPinDrops { get; init; } = Array.Empty<ObligationDrop>();
}

/// <summary>
/// MessagePack writes each field under its Key index, so keys must stay fixed and never be reused;
/// changing one breaks reading saved state.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record ParameterPinState
{
    /// <summary>
    /// Every string field defaults to empty rather than null, so a record read without a value
    /// still yields non-null text.
    /// </summary>
    [Key(0)] public string Column { get; init; } = string.Empty;

    [Key(1)] public string Operator { get; init; } = string.Empty;

    [Key(2)] public string Value { get; init; } = string.Empty;

    [Key(3)] public string Predicate { get; init; } = string.Empty;
}

[MessagePackObject(AllowPrivate = true)]
internal sealed record NullSubstitutionState
{
    [Key(0)] public string Expression { get; init; } = string.Empty;

    /// <summary>
    /// Null when no kind was recorded; readers must not assume a value.
    /// </summary>
    [Key(1)] public string? ValueKind { get; init; }
}

[MessagePackObject(AllowPrivate = true)]
internal sealed record ObservedArgumentState
{
    [Key(0)] public string Expression { get; init; } = string.Empty;

    [Key(1)] public string? ValueKind { get; init; }
}

[MessagePackObject(AllowPrivate = true)]
internal sealed record ParameterRangeState
{
    [Key(0)] public string Kind { get; init; } = string.Empty;

    /// <summary>
    /// Bounds are kept as text and may be null, so an open-ended range carries only one side.
    /// </summary>
    [Key(1)] public string? Low { get; init; }

    [Key(2)] public string? High { get; init; }

    [Key(3)] public string? DerivedFrom { get; init; }

    [Key(4)] public string? LimitType { get; init; }
}

[MessagePackObject(AllowPrivate = true)]
internal sealed record JointConstraintState
{
    /// <summary>The constraint kind.</summary>
    [Key(0)] public string Kind { get; init; } = string.Empty;

    /// <summary>The concerned parameter columns.</summary>
    [Key(1)] public IReadOnlyList<string> Parameters { get; init; } = Array.Empty<string>();

    /// <summary>The constraint threshold.</summary>
    [Key(2)] public string Limit { get; init; } = string.Empty;

    /// <summary>
    /// Null when the limit was not derived from another source.
    /// </summary>
    [Key(3)] public string? DerivedFrom { get; init; }

    [Key(4)] public string? LimitType { get; init; }

    /// <summary>The limit unit.</summary>
    [Key(5)] public string? Unit { get; init; }
}

/// <summary>
/// Unlike the other records, both bounds default to zero when absent.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record PeriodState
{
    /// <summary>
    /// Stored as long, so periods beyond the int range round-trip without truncation; nothing here
    /// requires Low to be at most High.
    /// </summary>
    [Key(0)] public long Low { get; init; }

    [Key(1)] public long High { get; init; }
}
