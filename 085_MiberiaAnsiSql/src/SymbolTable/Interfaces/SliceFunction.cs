namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Which rendering idiom of <c>SUBSTRING</c> a dialect's <c>_LEFT</c> /
/// <c>_RIGHT</c> / <c>_MID</c> directives speak.
/// </summary>
public enum SliceIdiom
{
    /// <summary>No alias for the operation in this dialect.</summary>
    None,

    /// <summary>Canonical ANSI <c>SUBSTRING(c FROM p FOR n)</c>.</summary>
    Substring,

    /// <summary>Keyword-free comma triple <c>SUBSTR(c, p, n)</c>.</summary>
    SubstrComma,

    /// <summary>Endpoint pair <c>SUBSTR(c, p, e)</c>.</summary>
    EndpointPair,

    // Merged from the other version's copy (SliceIdiom.cs), which the testbed mining (125) names: head takes
    // from the start, tail from the end, middle from a given position, and find locates a position.
    Head,
    Tail,
    Middle,
    Find,
}

/// <summary>
/// A dialect's directive registration for the variadic slices <c>_LEFT</c> / <c>_MID</c> /
/// <c>_RIGHT</c>: the idiom spoken and the argument positions it uses.
/// </summary>
public sealed record SliceFunction(
    SliceIdiom Idiom,
    int ColumnArgument,
    int MaxArity,
    int? LiteralArgument = null,
    int? PositionArgument = null,
    int? WidthArgument = null);
