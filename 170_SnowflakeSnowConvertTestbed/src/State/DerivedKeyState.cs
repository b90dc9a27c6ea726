using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// A surrogate key added by the conversion that is table-scoped.
/// Table/Column identify the key; SourceTable and the parsed Expression tree
/// describe where it comes from.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record DerivedKeyState
{
    [Key(0)] public string Table { get; init; }
    [Key(1)] public string Column { get; init; }
    [Key(2)] public string SourceTable { get; init; }
    /// <summary>
    /// Expression tree follows the key's MessagePack layout; keep key indexes stable.
    /// </summary>
    [Key(3)] public ExprState Expression { get; init; }

    public DerivedKeyState()
    {
        Table = string.Empty;
        Column = string.Empty;
        SourceTable = string.Empty;
        // Expression starts as an empty tree, never null, so consumers can walk it without a null
        // check.
        Expression = new ExprState();
    }
}
