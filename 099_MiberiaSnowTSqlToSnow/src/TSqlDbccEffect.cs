namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Proof category of a T-SQL DBCC statement.
/// </summary>
public enum TSqlDbccEffect
{
    /// <summary>
    /// The statement cannot be shown to be free of observable effects.
    /// </summary>
    NotProvenHarmless,

    /// <summary>
    /// The statement has no observable effect.
    /// </summary>
    NoObservableEffect,
}
