namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// The facet a neutral type admits.
/// </summary>
public enum NeutralTypeFacet
{
    /// <summary>
    /// Listed first, so None is the zero value and the default of an uninitialised facet.
    /// </summary>
    None,
    ScaleOptional,
    ScaleRequired,

    // Merged from the other version's copy (NeutralTypeFacet.cs), which the testbed mining (125) names.
    /// <summary>The type takes an optional length (precision).</summary>
    Length,

    /// <summary>The type takes an optional precision and scale.</summary>
    PrecisionScale,
}

/// <summary>
/// A dialect-neutral, structural data type recognised by every dialect. Concrete types
/// (<c>INT64</c>, <c>DECIMAL(38,9)</c>) are wrappers a consuming engine installs over these.
/// </summary>
public sealed record NeutralType(string Name, NeutralTypeFacet Facet = NeutralTypeFacet.None, bool Unbounded = false);
