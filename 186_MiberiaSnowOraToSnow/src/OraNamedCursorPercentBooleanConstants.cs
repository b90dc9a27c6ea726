namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Snowflake temporary variable names used when desugaring named cursor <c>%FOUND</c>, <c>%NOTFOUND</c>, and <c>%ISOPEN</c>.
/// </summary>
public static class OraNamedCursorPercentBooleanConstants
{
    /// <summary>Snowflake variable name for the Oracle <c>%FOUND</c> boolean.</summary>
    public const string FoundBoolean = "found";

    /// <summary>Snowflake variable name for the Oracle <c>%NOTFOUND</c> boolean.</summary>
    public const string NotFoundBoolean = "notfound";

    /// <summary>Snowflake variable name for the Oracle <c>%ISOPEN</c> boolean.</summary>
    public const string IsOpenBoolean = "isopen";
}
