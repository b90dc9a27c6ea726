namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Tokens that recur verbatim in PowerCenter InfPc XML source. Each is an exact-match contract.
/// </summary>
public static class InfPcXmlConstants
{
    /// <summary>
    /// The uppercase <c>YES</c> marker that PowerCenter writes for boolean-ish attributes.
    /// </summary>
    public const string YesValue = "YES";

    /// <summary>
    /// The uppercase <c>NO</c> marker that PowerCenter writes alongside <see cref="YesValue"/>
    /// for boolean-ish attributes.
    /// </summary>
    public const string NoValue = "NO";

    /// <summary>
    /// The uppercase <c>NOTNULL</c> value that PowerCenter writes on a field's <c>NULLTYPE</c>
    /// attribute to declare a NOT NULL constraint.
    /// </summary>
    public const string NotNullValue = "NOTNULL";

    /// <summary>
    /// The <c>PRIMARY</c> fragment of PowerCenter's <c>KEYTYPE</c> vocabulary (<c>PRIMARY KEY</c>).
    /// </summary>
    public const string PrimaryKeyTypeMarker = "PRIMARY";
}
