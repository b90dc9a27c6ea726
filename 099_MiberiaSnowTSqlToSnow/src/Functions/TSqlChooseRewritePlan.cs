namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Type family of one CHOOSE value argument.
/// </summary>
internal enum TSqlChooseArmFamily
{
    /// <summary>
    /// When arms fall in different families, the CASE rewrite cannot pick a single result type.
    /// </summary>
    Unsupported,
    Null,
    Numeric,
    String,
    Temporal,
    Binary,
    Boolean
}

/// <summary>
/// Index-normalization step needed by the CASE rewrite of CHOOSE.
/// </summary>
internal enum TSqlChooseIndexConversion
{
    Unsupported,
    None,
    /// <summary>
    /// Truncate and CastToInt bring a fractional index down to a whole number before it is matched
    /// against the CASE arms.
    /// </summary>
    Truncate,
    CastToInt
}
