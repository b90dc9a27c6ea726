namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Coarse operand-compatibility domains used by the value-function
/// descriptor table.
/// </summary>
public enum OperandDomain
{
    /// <summary>No constraint — argument may be any category.</summary>
    Any,

    /// <summary>Character/string, binary, or xml.</summary>
    Text,

    /// <summary>Int, smallint, tinyint, bit.</summary>
    Integer,

    /// <summary>Any exact numeric — integer class plus decimal/numeric/money.</summary>
    Exact,

    /// <summary>Any numeric category, including float/real.</summary>
    Numeric,

    /// <summary>Numeric, or a textual operand that may convert to numeric.</summary>
    NumericConvertingText,

    /// <summary>Any comparable scalar.</summary>
    Comparable,
}
