namespace Miberia.Snow.Assessment;

/// <summary>
/// Metrics reported for script commands.
/// </summary>
public enum ScriptCommandField
{
    /// <summary>
    /// Total number of times a script command appears.
    /// </summary>
    TotalOccurrences,
    /// <summary>
    /// Conversion rate measured over characters rather than lines.
    /// </summary>
    CharacterConversionRate,
    LoCConversionRate,
}
