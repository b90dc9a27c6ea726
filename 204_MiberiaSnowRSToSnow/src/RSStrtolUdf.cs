namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Names for Redshift's <c>STRTOL(ibuf, base)</c> integer parser and the Snowflake UDF that
/// replaces it.
/// </summary>
public static class RSStrtolUdf
{
    /// <summary>
    /// Redshift function name matched in source calls.
    /// </summary>
    public const string SourceName = "STRTOL";

    /// <summary>Unqualified name of the emitted Snowflake function.</summary>
    public const string Name = "STRTOL_UDF";
}
