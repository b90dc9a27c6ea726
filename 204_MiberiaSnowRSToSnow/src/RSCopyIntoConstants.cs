namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Redshift COPY option tokens and conversion assumptions.
/// </summary>
public static class RSCopyIntoConstants
{
    /// <summary>
    /// Redshift's default field delimiter for COPY: '|'.
    /// </summary>
    public const string RedshiftDefaultDelimiter = "|";

    /// <summary>
    /// Snowflake external-stage credential option spelling.
    /// </summary>
    public const string StorageIntegrationOption = "STORAGE_INTEGRATION";

    /// <summary>
    /// Snowflake boolean literal spelling.
    /// </summary>
    public const string TrueValue = "TRUE";

    /// <summary>
    /// Snowflake COPY INTO option for row-level input errors (mode sits in the value).
    /// </summary>
    public const string OnErrorOption = "ON_ERROR";

    /// <summary>
    /// Lenient Redshift bad-row handling maps to Snowflake's skip-on-error mode.
    /// </summary>
    public const string ContinueValue = "CONTINUE";

    /// <summary>
    /// EWI reason used when the COPY target is built at runtime.
    /// </summary>
    public const string RuntimeTargetNotSupportedReason =
        "the COPY target table or column list is built at runtime, "
        + "and this conversion only supports a statically resolved COPY target and column list";

    /// <summary>
    /// Composes the canonical UntranslatedStatement EWI reason for every non-inlined COPY shape,
    /// so the single cased marker text lives in one place.
    /// </summary>
    public static string FormatUntranslatedCopyIntoReason(string reason)
    {
        // Every untranslated COPY reason shares this prefix, for example the runtime-target reason
        // appended after the colon.
        return "THE COPY STATEMENT WAS NOT TRANSLATED TO COPY INTO: " + reason;
    }
}
