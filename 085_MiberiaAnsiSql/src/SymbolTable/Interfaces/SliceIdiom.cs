namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Which positional shape a picker family uses.
/// </summary>
public enum SliceIdiom
{
    /// <summary>
    /// Head takes from the start, Tail from the end, Middle from a given position, and Find locates
    /// a position.
    /// </summary>
    Head,
    Tail,
    Middle,
    Find,
}
