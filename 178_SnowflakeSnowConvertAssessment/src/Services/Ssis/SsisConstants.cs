namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// SSIS assessment constants. The CM rows of the elements CSV (component_category
/// "Connection Manager" + subtype "ConnectionManager") become the separate
/// connection_managers dict (full assembly; bundled assessment).
/// </summary>
internal static class SsisConstants
{
    /// <summary>
    /// An elements row counts as a connection manager only when both this category and the subtype
    /// below match; such rows go to connection_managers.
    /// </summary>
    public const string ConnectionManagerCategory = "Connection Manager";
    public const string ConnectionManagerSubType = "ConnectionManager";

    /// <summary>Source technology name.</summary>
    public const string Technology = "Ssis";

    /// <summary>
    /// Project-relative root of the SSIS sources (source/_etl).
    /// </summary>
    public const string EtlSourceRoot = "source/_etl";
}
