namespace Miberia.Common.Controller.Constants;

/// <summary>
/// Constant values related to telemetry operations used across the application.
/// </summary>
public static class TelemetryConstants
{
    /// <summary>
    /// The name of file of the SQL database used for offline telemetry.
    /// Cannot be changed once selected.
    /// </summary>
    public const string LocalPersistenceSqliteFileName = "telemetry.sqlite";
}
