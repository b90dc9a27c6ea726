namespace Snowflake.SnowConvert.Databases.Abstractions.Models.Diagnostics;

/// <summary>
/// Represents the result status of a diagnostic check.
/// </summary>
public enum DiagnosticStatus
{
    /// <summary>
    /// Members have implicit values starting at 0, so reordering them changes the stored numbers.
    /// </summary>
    Pass,
    Fail,
    Warning,
    Skipped
}
