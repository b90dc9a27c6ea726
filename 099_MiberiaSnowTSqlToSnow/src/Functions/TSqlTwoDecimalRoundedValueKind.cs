namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Proven numeric carrier of a verbatim ROUND(x, 2) value argument: the value is
/// evaluated as IEEE-754 DOUBLE (approximate numeric literal), as DECIMAL (exact
/// numeric literal), or nothing is proven and no preservation handling is emitted.
/// </summary>
public enum TSqlTwoDecimalRoundedValueKind
{
    /// <summary>
    /// Unproved is the default value and means that no preservation handling is emitted.
    /// </summary>
    Unproved,
    Double,
    Exact
}
