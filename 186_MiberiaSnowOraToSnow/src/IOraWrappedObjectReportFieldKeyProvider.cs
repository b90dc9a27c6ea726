namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Provides report-field keys for wrapped Oracle objects.
/// </summary>
public interface IOraWrappedObjectReportFieldKeyProvider
{
    /// <summary>
    /// Keys are built per wrapped element type, so each type reports its own line and code-unit
    /// counts.
    /// </summary>
    string GetLinesOfCodeKey(string wrappedElementTypeName);
    string GetNumberOfCodeUnitsKey(string wrappedElementTypeName);
}
