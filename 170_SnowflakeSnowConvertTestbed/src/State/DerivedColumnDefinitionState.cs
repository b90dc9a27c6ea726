using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// A column added by the conversion that is derived from a formula reading
/// columns of the same dataset.
///
/// Mode distinguishes a genuinely created column ("add") from an in-place
/// rewrite ("replace"). Table disambiguates same-named columns across tables.
///
/// Only Name/Expression/Mode are required; Type/Precision/Scale/IsInteger/
/// IsNumber/Inputs/ValueExpression are optional metadata.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record DerivedColumnDefinitionState
{
    /// <summary>
    /// Mode is stored as these literal strings, so renaming either value breaks reading previously
    /// serialized state.
    /// </summary>
    public const string ModeAdd = "add";
    public const string ModeReplace = "replace";

    /// <summary>
    /// Key indexes fix the MessagePack array positions; never renumber or reuse one, and add new
    /// fields only with new keys.
    /// </summary>
    [Key(0)] public string Name { get; init; }
    [Key(1)] public string Expression { get; init; }
    [Key(2)] public string Mode { get; init; } = ModeAdd;
    [Key(3)] public string Table { get; init; }
    [Key(4)] public string Type { get; init; }
    [Key(5)] public int? Precision { get; init; }
    [Key(6)] public int? Scale { get; init; }
    [Key(7)] public bool IsInteger { get; init; }
    [Key(8)] public bool IsNumber { get; init; }
    /// <summary>
    /// Defaults to an empty list rather than null, so readers can enumerate Inputs without a null
    /// check.
    /// </summary>
    [Key(9)] public IReadOnlyList<DerivedColumnInputState> Inputs { get; init; } = [];
    [Key(10)] public ExprState ValueExpression { get; init; }

    /// <summary>
    /// Required string fields start empty, never null, when a payload omits them.
    /// </summary>
    public DerivedColumnDefinitionState()
    {
        Name = string.Empty;
        Expression = string.Empty;
    }
}
