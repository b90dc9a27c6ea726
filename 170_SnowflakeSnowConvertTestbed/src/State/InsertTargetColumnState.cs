using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// One column an INSERT fills: the target column, the source table and column it is read from,
/// and whether it carries an identity (null when unknown).
/// </summary>
[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record InsertTargetColumnState
{
    [Key(0)]
    public string TargetColumn { get; init; } = string.Empty;

    [Key(1)]
    public string SourceTable { get; init; } = string.Empty;

    [Key(2)]
    public string SourceColumn { get; init; } = string.Empty;

    [Key(3)]
    public bool? CarriesIdentity { get; init; }
}

/// <summary>
/// One INSERT target column derived from another column of the same row: the expression that
/// derives it, or why it could not be evaluated.
/// </summary>
[MessagePackObject(keyAsPropertyName: false, AllowPrivate = true)]
internal sealed record InsertTargetDerivationState
{
    [Key(0)]
    public string TargetColumn { get; init; } = string.Empty;

    [Key(1)]
    public string FromColumn { get; init; } = string.Empty;

    [Key(2)]
    public ExprState? Expression { get; init; }

    /// <summary>Why the derivation cannot be evaluated; null when it can.</summary>
    [Key(3)]
    public string? Unevaluable { get; init; }
}
