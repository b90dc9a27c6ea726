namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Declared-type facet for the value-function descriptor table.
/// None = fixed-type functions.
/// </summary>
public enum NeutralTypeFacet
{
    /// <summary>
    /// The function takes no size arguments.
    /// </summary>
    None,
    Length,
    PrecisionScale,
}
