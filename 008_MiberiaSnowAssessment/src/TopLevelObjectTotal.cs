namespace Miberia.Snow.Assessment;

/// <summary>
/// Totals reported for top level objects.
/// </summary>
public enum TopLevelObjectTotal
{
    /// <summary>
    /// Totals are counted separately for procedures and functions only.
    /// </summary>
    TotalProcedure,
    TotalFunction,
}
